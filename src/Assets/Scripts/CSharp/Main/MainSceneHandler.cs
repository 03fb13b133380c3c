/*
 * Handles the main menu. On entry it sets the service button's sprites and label to the Google
 * Play versions. OnClick dispatches on the clicked object's name to start a game type, open the
 * store, feedback, shop or cloud popup, or sign in. OnEscape closes the side bar if it is showing
 * and otherwise opens the quit popup.
 */
using UnityEngine;
using PriveLio;
using PriveLio.Diagnostics;

public class MainSceneHandler : MonoBehaviour, IHandlerBase, IGameScene
{
		private const string GOOGLE_PLAY_IMAGE = "btn_google-play";
		private const string GOOGLE_PLAY_ON_IMAGE = "btn_google-play_on";
		private const string GAMECENTER_IMAGE = "btn_game-center";
		private const string GAMECENTER_ON_IMAGE = "btn_game-center_on";
	
		private const float DONT_PRESS_PLAY_BUTTON_POSY = 0.2f;
		private const float PRESS_PLAY_BUTTON_POSY = 0f;
		[SerializeField] private Camera cam;
		[SerializeField] private GameObject curtain;

		public Transform playButton;
		public tk2dSprite serviceImage;
		public tk2dSprite serviceOnImage;
		public tk2dTextMesh serviceTxT;

		public MainSideBar mainSideBar;

		#region IGame implements

		public void OnEnterScene (object param)
		{
				serviceImage.SetSprite(GOOGLE_PLAY_IMAGE);
				serviceOnImage.SetSprite(GOOGLE_PLAY_ON_IMAGE);
				serviceTxT.text = string.Format("Google\nPlay");
		}

		public void OnLeaveScene ()
		{
		}

		public void DoDataExchange ()
		{
		}
		#endregion

		#region UI Event
		void OnClick (tk2dUIItem item)
		{
				Debugger.Assert (item != null, "onclick tk2duiitem is cant be null");
				string name = item.gameObject.name;
		
				// The move button selects BTYPE and the time button ATYPE. Each sets
				// GameData.GameType before loading clear data, logs the choice and then opens
				// PackageScene.
				if (name.Equals ("playmoveBtn")) {
						GameData.GameType = GAMETYPE.BTYPE;
						GameData.LoadClearData ();
						DWATTHelper.logEvent ("PLAY_BTN", new object[] { "GAMETYPE", "B" });
						Scene.ChangeTo ("PackageScene", false);
				} else 
				if (name.Equals ("playtimeBtn")) {
						GameData.GameType = GAMETYPE.ATYPE;
						GameData.LoadClearData ();
						DWATTHelper.logEvent ("PLAY_BTN", new object[] { "GAMETYPE", "A" });
						Scene.ChangeTo ("PackageScene", false);
				} else
				if (name.Equals ("moreBtn")) {
						PriveLio.Platform.SetRecoverPoint ("unclebill");
						Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
				} else if (name.Equals ("emailBtn")) {
						BMCommon.Share.SendFeedback ();
				} else if (name.Equals ("rateBtn")) {
						PriveLio.Store.UncleBill.OpenStore (null, true);
						GameData.SaveRate (2); // action 2 moreplay 
				} else if (name.Equals ("shopBtn")) {
						Scene.ShowPopup ("ShopPopup");
				} else if (name.Equals ("serviceBtn")) {

						// If not signed in, the scene stays locked under "Loading" until the
						// callback runs. The callback unlocks it on both outcomes, and on success
						// syncs achievements and calls Authenticate again with no callback.
						if (SocialPlatformBase.Authenticated) {
								Scene.ShowPopup ("CloudPopup");
						} else {
								Scene.Lock ("Loading");
								SocialPlatformBase.Authenticate ((bool success) => {
										Scene.Unlock ();
										if (success) {
												SocialInfoReporter.SyncAchievements ();
												SocialPlatformBase.Authenticate (null);
										} else {
												Debug.LogWarning ("SocialInit Fail");
										}
								});
						}
				}

				// Plays for every click, including names that match no branch.
				BMSoundHelper.Play ("btn_click", false, 1f);
		}


		void OnEscape ()
		{
				// Escape closes an open side bar first; the quit popup appears only when the side
				// bar is not showing.
				if (mainSideBar.IsAppearing) {
						mainSideBar.Hide ();
						return;
				}
				
				Scene.ShowPopup ("QuitPopup");
		}

		#endregion

}
