/*
 * Settings-style popup that handles clicks by button name. The achievements button shows the
 * platform's achievements UI, first authenticating if needed. The sign button signs out, and close
 * or escape close the popup with "close". The load, save and leaderboard branches do nothing.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class CloudPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

    public tk2dTextMesh loadDate;
    public tk2dTextMesh loadTime;

    public void DoDataExchange() {
    }

    public void OnEnterPopup(object param) {
    }

    public void OnLeavePopup() {
    }

    private void OnClick(tk2dUIItem item) {
        var name = item.gameObject.name;

        if (name.Equals("loadBtn")) 
        {
           
            
        }
        else if (name.Equals("saveBtn")) 
        {
           
            
        }
		else if (name.Equals("achievementsBtn")) 
        {
			// When already authenticated, achievements are synced before the UI opens.
			if(Context.SocialPlatformBase.Authenticated)
			{
				SocialInfoReporter.SyncAchievements();
				Context.SocialPlatformBase.ShowAchievementsUI();
			}
			else
			{   // 인증
				// Locks the scene under a loading message until the authentication callback runs.
				Scene.Lock("Loading");
				Context.SocialPlatformBase.Authenticate((bool success) => {
					// Unlocks first, so the scene is released whether authentication succeeded or
					// failed.
					Scene.Unlock();
					if( success ){
						SocialInfoReporter.SyncAchievements();
						Context.SocialPlatformBase.ShowAchievementsUI();
						Context.SocialPlatformBase.Authenticate(null);	// reset to default
					}else{
						Debug.LogWarning("SocialInit Fail");
					}
				});
			}
        }
		else if (name.Equals("leaderboardsBtn")) 
        {
            
        }
		else if (name.Equals("closeBtn"))
		{
			Scene.ClosePopup("CloudPopup", "close");
		}

        // Plays for every click, including unmatched names and the close button.
        BMSoundHelper.Play("btn_click", false, 1.0f);

    }

    private void OnClickSign() {

		// Signs the user out of the social platform.
		Context.SocialPlatformBase.UnAuthenticate();
        
        BMSoundHelper.Play("btn_click", false, 1.0f);
    }

    private void OnEscape() {
        Scene.ClosePopup("CloudPopup", "close");
    }
}
