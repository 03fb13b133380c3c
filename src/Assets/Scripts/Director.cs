using UnityEngine;

using Holoville.HOTween;   

using Data;
using PriveLio;
using PriveLio.Native;

public class Director : MonoBehaviour {


	public static bool isCheatActivated = false;
	public static bool canShowRatePopup;
	
	void Awake(){
		#if UNITY_EDITOR
		QualitySettings.vSyncCount = 0;
		#endif
		
        Application.targetFrameRate = 60;

        GameData.GetABtype();
        GameData.GetLevelAB();

        if( GameData.GameType == GAMETYPE.NONE)
        {
            if( GameData.LevelType == LEVELABTYPE.NONE)
                GameData.SaveLevelAB();

            GameData.GameType = GameData.SaveABtest();
        }
        else
        {
            //  AB테스트 초기화 버그로 Attype으로 저장되는 값 맞춰준다.
            if( GameData.LevelType == LEVELABTYPE.NONE)
                GameData.SaveLevelAB( LEVELABTYPE.ATYPE );

            //  0.2.16 에서 추가된 clearTime, updateClearCount에 ABBtype 데이터가 없을 때 넘겨준다.
            if( GameData.GameType == GAMETYPE.ATYPE &&
                string.IsNullOrEmpty(DataContainer<Data.Root>.Data.gameData.record.clearTimeData) )
            {
                DataContainer<Data.Root>.Data.gameData.record.clearTimeData = DataContainer<Data.Root>.Data.gameData.record.clearData;
                DataContainer<Data.Root>.Data.gameData.SaveContext();
            }
            else if( GameData.GameType == GAMETYPE.BTYPE &&
                     string.IsNullOrEmpty(DataContainer<Data.Root>.Data.gameData.record.clearMoveData) )
            {
                DataContainer<Data.Root>.Data.gameData.record.clearMoveData = DataContainer<Data.Root>.Data.gameData.record.clearData;
                DataContainer<Data.Root>.Data.gameData.SaveContext();
            }
        }
		
		//	Init BMPlatform
		PriveLio.Platform.Init();
		
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			if( BMTerms.IsTermsAgree() == false ) BMTerms.ShowTerms();
		}
		
		Wallet.itemChangedCallback += OnItemChanged;
		
		

		
		if( !PriveLio.Store.UncleBill.IsRich )
        {
        	Context.AdManager.Run();
        }
		
		if( Context.BMPlatform.isFirstRun )
		{
			Context.AdManager.SkipInterstitial( 180f );
		}
		
		AdMediumRectangle.Instance.CreateMediumRectangle(true, false);
		
		Context.AdManager.OnShown += OnAdOpened;
		Context.AdManager.OnClosed += OnAdClosed;
		
		Handheld.StopActivityIndicator();
	}
	
	void Start () {

        Scene.EnableAndroidEscapeEvent = true;
		
		GameData.LoadTutorialClearData();
		
		DailyGift();
		
		if(GameData.GetTutorialClearCount() <= 0)
        {
            Scene.ChangeTo("PlayScene", DataContainer<Data.Root>.Data.TutorialTables[0].infos[0], true);
        }
        else 
        {
            Scene.ChangeTo("MainScene", null);
        }
	}
	int preVolume;
	
	void OnAdOpened( AdManagerV3.AdType adType )
	{
		if(!BMSoundHelper.EnableSFX)
		{
			preVolume = AndroidExt.GetMediaVolume();
			AndroidExt.SetMediaVolume( 0 );
		}
	}
	
	void OnAdClosed( AdManagerV3.AdType adType )
	{
		if(!BMSoundHelper.EnableSFX)
		{
			AndroidExt.SetMediaVolume( preVolume );
		}
	}	
	
	void OnItemChanged( InventoryItem item, int count )
	{
		if( PriveLio.Store.UncleBill.IsRich && Context.AdManager != null)
        {
			Context.AdManager.Stop();
		}
  	}
	
	
	void SignInGoogle()
	{
		if( Context.SocialPlatformBase.Authenticated )
		{
			return;
		}
		
		PriveLio.Context.SocialPlatformBase.Authenticate(delegate( bool success )
		{
		    if( success )
		    {
		       SocialInfoReporter.SyncAchievements();
		       PriveLio.Context.SocialPlatformBase.ShowAchievementsUI();
		       PriveLio.Context.SocialPlatformBase.Authenticate(null);
		    } else
		    {
		       Debug.LogWarning ("SocialInit Fail");
		    }
		});
	}
	
	void DailyGift()
	{	 
		int notiOn = PlayerPrefs.GetInt("NOTIFICATION_KEY", 1);
		
		if( notiOn == 0)
			Alarm.AllUnregister();
		
		string daily_key = "DAILYGIFT_KEY";
		string resultPrefString = PlayerPrefs.GetString(daily_key);
		
		System.DateTime dt = string.IsNullOrEmpty( resultPrefString ) ? System.DateTime.Today.AddDays(-2) : System.DateTime.Parse( resultPrefString );
		System.TimeSpan ts = System.DateTime.Today - dt;
 		
		if(ts.TotalSeconds > 0)
		{ 			
			MessageData.MessageInfo info = new MessageData.MessageInfo();
			
			info.type = MessageData.TYPE.DAILY;
			info.reward = MessageData.REWARD.HINT;
			info.amount = 1;
			info.expireDate = System.DateTime.Today.AddDays(30);	
			
			LocalNotiManager.Instance.Load();
			LocalNotiManager.Instance.Add(info);
			LocalNotiManager.Instance.Save();
			
			string stringToday = System.DateTime.Today.ToString("yyyy/MM/dd");
			PlayerPrefs.SetString(daily_key, stringToday);
			PlayerPrefs.Save();
			if( notiOn == 1 )
				LocalNotiManager.Instance.RegisterLocalNoti();
		}else{
			LocalNotiManager.Instance.Load();	
		}
	}
}
