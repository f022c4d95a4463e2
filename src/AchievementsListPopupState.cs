/*
 * Shows the achievement list popup. Init fills the view once with the manager's sorted
 * achievements. While the state is active, the view is redrawn from that same sorted list whenever
 * the manager reports an order change or an active-state change.
 */
using System.Collections;
using System.Collections.Generic;

using LanvoRix;

using IXBERO.Core;

using UnityEngine;

public class AchievementsListPopupState : PopupBaseState
{
    private CIGAchievementManager achievementManager;

    public override void Init()
    {
        base.Init();

        achievementManager = GameObject.Find("/Island").GetComponent<CIGAchievementManager>();
        
        (View as AchievementsListPopupView).Populate(achievementManager.SortedAchievements);
    }
    
    public override void Enter(State oldState)
    {
        base.Enter(oldState);

        (View as AchievementsListPopupView).UpdateValues(achievementManager.SortedAchievements);
        
        // Handlers are added on every Enter and removed in Leave, so repeated visits don't stack
        // handlers as long as each Enter is matched by a Leave.
        achievementManager.AchievementOrderChanged += AchievementOrderChanged;
        achievementManager.AchievementsActiveChanged += AchievementsActiveChanged;
    }

    public override void Leave(State newState, bool closeView)
    {
        achievementManager.AchievementOrderChanged -= AchievementOrderChanged;
        achievementManager.AchievementsActiveChanged -= AchievementsActiveChanged;
        
        base.Leave(newState, closeView);
    }

    private void AchievementOrderChanged()
    {
        (View as AchievementsListPopupView).UpdateValues(achievementManager.SortedAchievements);
    }

    /// <summary>
    /// Ignores which achievements changed and redraws the whole sorted list.
    /// </summary>
    private void AchievementsActiveChanged(IEnumerable<AchievementDefinition> changedAchievements)
    {
        (View as AchievementsListPopupView).UpdateValues(achievementManager.SortedAchievements);
    }
}
