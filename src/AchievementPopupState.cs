/*
 * Popup state for a single achievement. Init finds the achievement manager on the /Island object.
 * The Achievement setter marks the chosen achievement as shown and passes it to the view. The
 * button handlers close the popup before they start a video or change the HUD invite button.
 */
using System;

using LanvoRix;
using LanvoRix.Ads;

using IXBERO.Core;

using UnityEngine;

public class AchievementPopupState : PopupBaseState
{
    private CIGAchievementManager achievements;

    public override void Init()
    {
        base.Init();

        // Uses an absolute path, so the Island object must sit at the scene root.
        achievements = GameObject.Find("/Island").GetComponent<CIGAchievementManager>();
        
        LoadIconFile();
    }

    public CIGEnums.AchievementType Achievement
    {
        set
        {
            // Looks up by the enum value's name, so each enum member needs a matching key.
            AchievementDefinition definition =
                achievements.AchievementsByKey[value.ToString()];
            
            definition.Shown = true;
            
            (View as AchievementPopupView).UpdateValues(definition);
        }
    }
    
    static string[] _shareStrings = null;
    
    private static string[] ShareStrings
    {
        get
        {
            // Loaded once and cached in a static field, then split on newlines; if the asset is
            // missing, a single fallback line is used.
            if (_shareStrings == null)
            {
                TextAsset asset = Resources.Load("share_lines") as TextAsset;
                if (asset != null)
                {
                    _shareStrings = asset.text.Split('\n');
                }
                else
                {
                    Debug.LogError("Unable to load asset at path share_lines.txt");
                    _shareStrings = new string[]
                    {
                        "City Island 2 - Building Story"
                    };
                }
            }
            
            return _shareStrings;
        }
    }
    
    private byte[] LoadIconFile()
    {
        TextAsset imgAsset = Resources.Load("share_image_png") as TextAsset;
        return imgAsset.bytes;
    }
    
    public void PlayVideo()
    {
        ClosePopup();
        
        achievements.RegisterVideoWatchedEvent();
        
        LanvoRix.Singleton<DefaultVideoManager>.Instance.ShowVideo();
    }
        
    public void InviteFriends()
    {
        ClosePopup();
        
        HUDState hudState = GameObject.FindObjectOfType<HUDState>();
        if (hudState != null)
        {
            hudState.SetInviteButtonState(false);
        }
        else
        {
            Debug.LogWarning("HUDState not found.");
        }
    }
}
