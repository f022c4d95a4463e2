/*
 * Decoration building that computes a gold cap from its base happiness and builds info text: base
 * text plus base happiness while constructing, plain base text when not normal or upgrading,
 * otherwise current happiness only.
 */
using UnityEngine;
using System;
using LanvoRix;
using IXBERO;
using IXBERO.Core;
using System.Xml.XPath;
using System.Linq;

public class CIGDecoration : CIGBuilding {

    protected override decimal MaxFacilitiesConstructionGold {
        get {
            CIGVariables variables = SingletonMonobehaviour<CIGVariables>.Instance;
            decimal maxGold = 4;
            // Converts the happiness cash cost to gold, floors it at 1, then adds 4, so a zero
            // conversion still gives 5.
            return maxGold + Math.Max(1, variables.TranslateCashToGold(variables.HappinessCostCash * baseHappinessValue));
        }
    }

    public override string InfoText (out bool requireRefresh, out bool canSpeedup)
    {
        if (state == BuildingState.Constructing)
        {
            var baseResult = base.InfoText(out requireRefresh, out canSpeedup);
            baseResult += "\n" + string.Format(Localization.Get("happiness_points"), baseHappinessValue);
            return baseResult;
        }
        else if(state != BuildingState.Normal || IsUpgrading)
        {
            return base.InfoText(out requireRefresh, out canSpeedup);
        }
        else
        {
            requireRefresh = canSpeedup = false;
            return string.Format(Localization.Get("happiness_points"), Happiness);
        }
    }
}
