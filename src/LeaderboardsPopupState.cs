/*
 * Fills the leaderboards popup from the cloud services singleton: entering shows the global board,
 * and SwitchToCountry shows the country board, each paired with the player's own entry. The
 * services object and the game state are fetched lazily from singletons and cached on first use.
 */
using System.Linq;

using UnityEngine;

using IXBERO.Core;
using LanvoRix;
using LanvoRix.Ads;
using IXBERO.Cloud;

public class LeaderboardsPopupState : PopupBaseState {
    private CIGQuanoTroServices _quanotro;
    public CIGQuanoTroServices QuanoTro {
        get {
            if (_quanotro == null) {
                _quanotro = SingletonMonobehaviour<CIGQuanoTroServices>.Instance;
            }
            return _quanotro;
        }
    }

    private CIGGameState _state;
    public CIGGameState State {
        get {
            if (_state == null) {
                _state = SingletonMonobehaviour<GameState>.InstanceAs<CIGGameState>();
            }

            return _state;
        }
    }

    public override void Enter(State oldState) {
        base.Enter(oldState);

        SwitchToGlobal();
    }

    public void SwitchToGlobal() {
        Debug.Log(string.Format("My Rank from the server: {0}", QuanoTro.Leaderboards.GlobalRank));

        int level = State.Level;
        int population = State.Population;
        // Level progress is sent as a whole percentage: 0.456 becomes 45.6 and rounds to 46.
        int levelProgress = (int) Mathf.Round(State.LevelProgress * 100f);
        // Both board requests pass 0 for trees donated.
        int treesDonated = 0;
        Leaderboard leaderboard = QuanoTro.GetGlobalLeaderboard(level, population, levelProgress, treesDonated);
        Leaderboard myEntry = QuanoTro.GetPersonalGlobalLeaderboard(level, population, levelProgress, treesDonated);
        (View as LeaderboardsPopupView).SetLeaderboard(leaderboard, myEntry);
    }

    public void SwitchToCountry() {
        int level = State.Level;
        int population = State.Population;
        int levelProgress = (int) Mathf.Round(State.LevelProgress * 100f);
        int treesDonated = 0;
        Leaderboard leaderboard = QuanoTro.GetCountryLeaderboard(level, population, levelProgress, treesDonated);
        Leaderboard myEntry = QuanoTro.GetPersonalCountryLeaderboard(level, population, levelProgress, treesDonated);
        (View as LeaderboardsPopupView).SetLeaderboard(leaderboard, myEntry);
    }

    public void OpenLoginPopup() {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<SSPLoginPopupState>(null);
        // The login popup is requested before this popup closes itself.
        ClosePopup();
    }
}
