/*
 * Passes the localized hydro station description to the inherited info-text overload, forwarding
 * both out flags.
 */
using UnityEngine;

public class CIGHydroStation : CIGSpecialPowerBuilding {

    public override string InfoText(out bool requireRefresh, out bool canSpeedup)
    {
        return InfoText(Localization.Get("hydrostation_description"), out requireRefresh, out canSpeedup);   
    }
}
