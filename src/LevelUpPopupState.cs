/*
 * Builds the level-up popup: UpdateElements finds up to two buildable buildings that unlock at the
 * new level and shows them with the level's reward text, or, when none unlock, shows the gold or
 * cash reward alone. Leaving reports the level stored by the last UpdateElements call to the
 * interstitial manager. Init must run before UpdateElements, which reads the cached game state.
 */
using UnityEngine;

using IXBERO.Core;
using LanvoRix;
using LanvoRix.Ads;


public class LevelUpPopupState : PopupBaseState {
    public const int MAX_VISIBLE_NEWLY_UNLOCKED_BUILDINGS = 2;

    private CIGGameState gameState;
    private int _level;

    public override void Init() {
        base.Init();
        gameState = GameObject.Find("/Island").GetComponent<CIGGameState>();
    }

    public override void Leave(State newState) {
        base.Leave(newState);
        Singleton<DefaultInterstitialManager>.Instance.OnLevelUp(_level, false);
    }

    public void UpdateElements(int level) {
        _level = level;
        CIGBuilding firstBuilding = null;
        CIGBuilding secondBuilding = null;
        bool foundEnough = false;

        // Buildings are taken in list order, and the scan stops as soon as a second match is
        // found.
        for (int i = 0; i < SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings.Count && !foundEnough; i++)
        {
            if (SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings[i].IsBuildable() == false)
                continue;

            if (SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings[i].unlockLevel == level) {
                if (firstBuilding == null)
                {
                    firstBuilding = SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings[i];
                }
                else if (secondBuilding == null) {
                    secondBuilding = SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings[i];
                    // We found it!
                    foundEnough = true;
                }
            }
        }

        // Levels are indexed from zero, so level 5 reads index 4; level must be at least 1.
        var rewards = gameState.Levels[level - 1].Reward;

        // The second building is set only after the first, so this case means no building unlocks
        // at this level.
        if (firstBuilding == null && secondBuilding == null) {
            // Gold takes priority: any positive gold reward is shown as diamonds, otherwise the
            // cash reward is shown even if it is zero.
            if (rewards.GetValue("Gold") > 0) {
                (View as LevelUpPopupView).ShowCurrency(
                     string.Format(Localization.Get("you_have_reached_level"), level),
                     Formatter.Instance.GameCurrency(rewards.GetValue("Gold")) + " " + Localization.Get("diamonds") + "!",
                    "gold");
            } else {
                (View as LevelUpPopupView).ShowCurrency(
                    string.Format(Localization.Get("you_have_reached_level"), level),
                    Formatter.Instance.GameCurrency(rewards.GetValue("Cash")) + " " + Localization.Get("cash") + "!",
                    "cash");
            }
        } else {
            (View as LevelUpPopupView).ShowBuildings(
                string.Format(Localization.Get("you_have_reached_level"), level),
                string.Format(Localization.Get("you_have_received"), CIGUtilities.LocalizedString(rewards)),
                firstBuilding.GetComponent<SpriteRenderer>().sprite, firstBuilding.LocalName,
                (secondBuilding != null) ? secondBuilding.GetComponent<SpriteRenderer>().sprite : null, 
                (secondBuilding != null) ? secondBuilding.LocalName : null);
        }
    }
}
