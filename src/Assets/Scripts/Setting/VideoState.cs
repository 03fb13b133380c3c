/*
 * Shows one of three icons for an ad button's state and counts down the wait before the next ad.
 * SetState(OFF) restarts the countdown at 330 seconds. UpdateAdTimer, given elapsed seconds,
 * prints the time as minutes and seconds and sets the state to READY once the count reaches zero.
 */
using UnityEngine;

public class VideoState : MonoBehaviour
{
	public enum STATE
	{
		ON		= 0,
		OFF		= 1,
		EXPIRD	= 2,
		READY	= 3,	//	5분이 지났지만 광고 호출을 성공했다. 아직 보지는 않았다.
		NONE	= 4,
		
	}	
	
	private const int restoreTime = 330;	//	5 minutes and 30 seconds
	
	public GameObject	On;
	public GameObject	Off;
	public GameObject	Expird;
	
	public GameObject	icon;
	public tk2dTextMesh	time;
	
	private STATE		curState= STATE.NONE;
	private float		curTime	= 0f;
	
	public 	STATE		GetState
	{
		get { return curState; }
	}
	
	public void SetState( STATE state )
	{
		curState	= state;
		
		switch( state )
		{
		case STATE.ON:
			{
				this.On.SetActive( true );
				this.Off.SetActive( false );
				this.Expird.SetActive( false );
				this.icon.SetActive( true );
			}
			break;
		case STATE.OFF:
			{
				this.On.SetActive( false );
				this.Off.SetActive( true );
				this.Expird.SetActive( false );
				this.icon.SetActive( true );
				
				curTime = restoreTime;
			}
			break;
		case STATE.EXPIRD:
			{
				this.On.SetActive( false );
				this.Off.SetActive( false );
				this.Expird.SetActive( true );
				
				this.icon.SetActive( false );
			}
			break;
		}
	}
	
	public void UpdateAdTimer( float deltatime )
	{
		curTime -= deltatime;
		// For example, 328.7 seconds left truncates to 328 and prints "5:28".
		time.text = string.Format("{0}:{1,0:D2}", ((int)curTime/60), ((int)curTime%60));
		
		if( curTime <= 0 )
		{
			curState = STATE.READY;
		}
	}	
}
