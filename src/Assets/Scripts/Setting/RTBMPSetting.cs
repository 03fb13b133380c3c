/*
 * Binds the settings toggles to stored preferences. On enable, each toggle is set from PlayerPrefs
 * or the sound helper, and each click handler writes the toggle's new state back. Sound controls
 * both effects and music. Conserve-battery picks the frame rate and tints the background sprites.
 * Notifications register or clear the scheduled alarm.
 */
using UnityEngine;
using PriveLio;

public class RTBMPSetting : MonoBehaviour
{
	public tk2dUIToggleButton	soundToggle;
	public tk2dUIToggleButton	notificationToggle;
	public tk2dUIToggleButton	conserveBatteryToggle;
	public tk2dUIToggleButton	tutorialToggle;
	public tk2dUIToggleButton	needHelpToggle;
	public tk2dBaseSprite[]		conserveBG;
	
	void OnEnable()
	{
		this.InitAllSettings();
	}
	
	void OnClickSound()
	{
		this.UpdateStateSound();
	}
	
	void OnClickNotification()
	{
		BMSoundHelper.Play("btn_click");
		this.UpdateNotification();
	}
	
	
	void OnClickConserveBattery()
	{
		BMSoundHelper.Play("btn_click");
		this.UpdateStateConserveBattery();
	}
	
	void OnClickTutorial()
	{
		BMSoundHelper.Play("btn_click");
		this.UpdateTutorial();
	}
	
	void OnClickNeedHelp()
	{
		BMSoundHelper.Play("btn_click");
		this.UpdateNeedHelp();
	}

	void InitAllSettings()
	{
		this.soundToggle.IsOn				= BMSoundHelper.EnableSFX;
		// Missing keys default to 1, so every stored option starts on.
		this.notificationToggle.IsOn		= PlayerPrefs.GetInt( "NOTIFICATION_KEY", 1 ) == 1;
		this.conserveBatteryToggle.IsOn		= PlayerPrefs.GetInt( "CONSERVE_BATTERY_KEY", 1 ) == 1;
		this.tutorialToggle.IsOn			= PlayerPrefs.GetInt( "TUTORIAL_KEY", 1 ) == 1;
		this.needHelpToggle.IsOn			= PlayerPrefs.GetInt( "NEEDHELP_KEY", 1 ) == 1;

		// On means 60 fps and off means 30, matching SetTargetFrameRate.
		Application.targetFrameRate			= this.conserveBatteryToggle.IsOn ? 60 : 30;

		UpdateConserveBG();
	}
	
	void UpdateConserveBG()
	{
		Color color = this.conserveBatteryToggle.IsOn ? Color.white : Color.black;
		
		for(int i = 0; i < this.conserveBG.Length; i++)
	       this.conserveBG[i].color = color;		
	}
	
	void SetTargetFrameRate( bool _isHighQuality )
	{
		Application.targetFrameRate = _isHighQuality ? 60 : 30;
		
		PlayerPrefs.SetInt("CONSERVE_BATTERY_KEY", (_isHighQuality)? 1 : 0);
		PlayerPrefs.Save();
	}
	
	void UpdateStateSound() 
	{	//	Protection code
		// Returns early when the helper already matches the toggle, so no click sound plays and
		// nothing is set.
		if( BMSoundHelper.EnableSFX == this.soundToggle.IsOn )
			return;
		
		BMSoundHelper.EnableSFX	= this.soundToggle.IsOn;
		BMSoundHelper.EnableBGM	= this.soundToggle.IsOn;
		BMSoundHelper.Play("btn_click");
	}
	
	void UpdateStateConserveBattery() 
	{	//	Protection code
		
		int newFrameRate = this.conserveBatteryToggle.IsOn ? 60 : 30;
		// The current frame rate stands in for the stored state; if it already matches, the
		// preference and the tint are left unchanged.
		if( Application.targetFrameRate == newFrameRate )
            return;
		
        Application.targetFrameRate = newFrameRate;
        PlayerPrefs.SetInt("CONSERVE_BATTERY_KEY", this.conserveBatteryToggle.IsOn ? 1 : 0);
        PlayerPrefs.Save();

		UpdateConserveBG();
	}
	
	void UpdateNotification() 
	{
		
		int result = notificationToggle.IsOn ? 1 : 0;
		
		//	Save to PlayerPref
		PlayerPrefs.SetInt("NOTIFICATION_KEY", result );
		PlayerPrefs.Save();
		
		// Off calls Alarm.AllUnregister. On goes through RegisterLocalNoti, which rechecks the
		// key, so the key has to be saved first.
		if( !notificationToggle.IsOn )
			Alarm.AllUnregister();
		else
		{
			LocalNotiManager.Instance.RegisterLocalNoti();
		}
		
	}
	
	void UpdateTutorial()
	{
		int result = tutorialToggle.IsOn ? 1 : 0;
		
		//	Save to PlayerPref
		PlayerPrefs.SetInt("TUTORIAL_KEY", result);
		PlayerPrefs.Save();
	}
	
	void UpdateNeedHelp()
	{
		int result = needHelpToggle.IsOn ? 1 : 0;
		
		//	Save to PlayerPref
		PlayerPrefs.SetInt("NEEDHELP_KEY", result);
		PlayerPrefs.Save();
	}
}
