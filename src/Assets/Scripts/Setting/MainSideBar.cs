/*
 * Slides a side panel in and out with HOTween and shows one view per toggle button. A toggle press
 * opens the panel on that view, switches views while the panel is open, or closes it when the
 * pressed toggle turns off. isAppearing tracks whether the panel is open or opening. isAnimating
 * blocks a new Show or Hide until the running tween's completion callback clears it. The blocker
 * object stays active while the panel is open, and OnClickBlocker and OnClickClose both hide the
 * panel.
 */
using UnityEngine;
using Holoville.HOTween;

public class MainSideBar : MonoBehaviour
{
	public enum VIEW
	{
		SETTING = 0,
		MESSAGE,
		MAX
	}
	
	/// <summary>
	/// Body x offset when shown; the panel tweens between this value and OFFSET_HIDE_X.
	/// </summary>
	private const float OFFSET_SHOW_X = -9.08f;
	private const float OFFSET_HIDE_X = 0f;
	
	/// <summary>
	/// views and toggles are matched by index with the VIEW values, so toggles needs at least
	/// views.Length entries in the same order.
	/// </summary>
	public GameObject[]			views;
	public tk2dUIToggleButton[] toggles;
	public GameObject			blocker;
	public Transform			body;
	public tk2dTextMesh			versionLabel;
	
	private bool				isAppearing = false;
	private bool				isAnimating = false;
	
	public bool IsAppearing
	{
		get
		{
			return this.isAppearing;
		}
	}
	
	void Start ()
	{
		this.body.localPosition	= Vector3.zero;
		this.SetActiveBlocker( false );
	}
	
	void OnClickSetting( tk2dUIToggleButton _toggle )
	{
		BMSoundHelper.Play("btn_click");
		this.ControlSideBarWithPressedToggleAndTargetView(_toggle, VIEW.SETTING);		
	}
	
	void OnClickMessage( tk2dUIToggleButton _toggle )
	{
		BMSoundHelper.Play("btn_click");
		this.ControlSideBarWithPressedToggleAndTargetView(_toggle, VIEW.MESSAGE);
		
	}	
	
	void OnClickClose()
	{
		if( this.isAppearing )
		{
			BMSoundHelper.Play("btn_click");
			this.Hide();
			this.ResetToggleButtons();			
		}
	}
	
	void OnClickBlocker()
	{
		if( this.isAppearing )
		{
			this.Hide();
			this.ResetToggleButtons();
		}
	}
	
	public void Show()
	{	
		if( this.isAnimating==true )
			return;
		
		this.UpdateVersionLabel();
		
		this.isAnimating	= true;
		this.isAppearing	= true;
		this.SetActiveBlocker( true );
		
		// The transform's instance ID tags the tween, so Complete can finish any earlier tween on
		// this panel before a new one starts.
		var id = this.transform.GetInstanceID();
		
		HOTween.Complete( id );
		var param = new TweenParms();
		param.Prop( "localPosition", Vector3.right * OFFSET_SHOW_X );
		param.IntId( id );
		param.Ease( EaseType.EaseOutQuad );
		param.OnComplete( delegate(){
			
			this.isAnimating	= false;
			
		});
		
		HOTween.To( this.body, 0.5f, param );
	}
	
	public void Hide()
	{	
		if( this.isAnimating==true )
			return;
		
		this.isAnimating	= true;
		
		var id = this.transform.GetInstanceID();
		
		HOTween.Complete( id );
		var param = new TweenParms();
		param.Prop( "localPosition", Vector3.right * OFFSET_HIDE_X );
		param.IntId( id );
		param.Ease( EaseType.EaseOutQuad );
		param.OnComplete( delegate(){
			
			// The blocker is turned off and isAppearing cleared only after the slide-out ends, so
			// the panel counts as open until then.
			this.SetActiveBlocker( false );
			this.isAppearing	= false;
			this.isAnimating	= false;
			
		});
		
		HOTween.To( this.body, 0.5f, param );
	}
	
	void ControlSideBarWithPressedToggleAndTargetView( tk2dUIToggleButton _toggle, VIEW _targetView )
	{
		if( this.isAppearing==false )
		{	//	Hide state	->	Show with Selected View
			this.UpdateViewAndToggles( _targetView );
			this.Show();
		}
		else
		{
			if( _toggle.IsOn==false )
			{	//	Pressed Toggle got Off	->	Hide
				this.Hide();
				this.ResetToggleButtons();
			}
			else
			{	//	Pressed Toggle got On	->	Keep Showing w/ Selected View
				this.UpdateViewAndToggles( _targetView );
			}
		}
	}
	
	void UpdateViewAndToggles( VIEW _view )
	{
		for(int i=0; i<this.views.Length; ++i )
		{	//	Show Target view and Set its toggle button on 
			this.views[i].SetActive( i==(int)_view );
			this.toggles[i].IsOn	= i==(int)_view;
		}
	}
	
	void SetActiveBlocker( bool _active )
	{
		this.blocker.SetActive( _active );
	}
	
	void ResetToggleButtons()
	{
		foreach(tk2dUIToggleButton toggle in this.toggles)
			toggle.IsOn	= false;
	}
	
	void UpdateVersionLabel()
	{
		versionLabel.text = "Version : v" + PriveLio.NativeInterface.GetBundleVersion();
		versionLabel.Commit();
	}
}
