/*
 * Animates a tk2d button's scale. A press shrinks it to onDownScale, and release and click each
 * bounce it up to onUpScale and back to the scale recorded in Awake. Handlers are attached in
 * OnEnable and removed in OnDisable. Every tween carries the GameObject's name as its ID, so a new
 * press can complete the running tween first. After the click bounce ends, the optional
 * SendMessageOnClickMethodName is sent after a short delay.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;

/// <summary>
/// Button animation.
/// Attaches a tk2dUIItem to perform animation for a button.
/// Specify an optional method to send a message to (eg. take the nearest object to it and SendMessage) when the button is clicked.
/// </summary>
[AddComponentMenu("tk2d/UI/BeColorButtonAnimation")]
[RequireComponent(typeof(tk2dUIItem))]
public class ButtonAnimation : tk2dUIBaseItemControl 
{
	/// <summary>
	/// Transform that gets scaled; Awake defaults it to this object's own transform.
	/// </summary>
	public Transform	parent;
	Vector3				originalScale;
	Sequence			sq;
    /// <summary>
    /// True while a tween started here is running; each handler checks it to decide whether to
    /// complete the old tween first.
    /// </summary>
    bool				internalTweenInProgress = false;
	
	/// Send a message to the object that this button is next to, when a user clicks this button
	public string		SendMessageOnClickMethodName = string.Empty;
    public Vector3      onDownScale = new Vector3(0.9f, 0.9f, 0.9f);
    public Vector3      onUpScale = new Vector3(1.1f, 1.1f, 1.1f);
    /// <summary>
    /// At 0 or less, the handlers set the scale directly with no tween.
    /// </summary>
    public float        tweenDuration = 0.1f;   //  [없으면 animation 없음]

    void Awake()
    {		
		originalScale = transform.localScale;
		
		if (!uiItem)
            uiItem = gameObject.GetComponent<tk2dUIItem>();

        if (parent == null)
            parent = gameObject.GetComponent<Transform>();
    }
	
    void OnEnable()
    {
        if (uiItem)
        {
			uiItem.OnDown += OnButtonDown;
			uiItem.OnUp += OnButtonRelease;
			uiItem.OnClick += OnButtonClick;
		}
		
		// Reset on enable so that a tween cut short by disabling does not leave the flag set or
		// the scale changed.
		internalTweenInProgress = false;
		transform.localScale = originalScale;
    }

    void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnDown -= OnButtonDown;
			uiItem.OnUp -= OnButtonRelease;
            uiItem.OnClick -= OnButtonClick;
        }
    }
	
	void OnButtonDown()
	{
        if (tweenDuration <= 0.0f) { 
            transform.localScale = onDownScale;
        }
        else {
            if (internalTweenInProgress == false)
            { 
                TweenOnButtonDown();
            }
            else
            {
                // Completes every tween tagged with this object's name before starting the next
                // one, so two tweens never compete for the scale.
                HOTween.Complete(gameObject.name);
                TweenOnButtonDown();
            }
        }
	}
	
	void OnButtonClick()
	{
        if (tweenDuration <= 0.0f) { 
            transform.localScale = onUpScale;
        }
        else {
            if (internalTweenInProgress == false)
            { 
            	TweenOnButtonClick();
            }
            else
            {
                HOTween.Complete(gameObject.name);
                TweenOnButtonClick();
            }
        }
	}	
	
	void OnButtonRelease()
	{
        if (tweenDuration <= 0.0f) { 
            transform.localScale = onUpScale;
        }
        else {
        	if (internalTweenInProgress == false)
            { 
            	TweenOnButtonRelease();
            }
            else
            {
                HOTween.Complete(gameObject.name);
                TweenOnButtonRelease();
            }
        }
	}
	
	void TweenOnButtonDown()
	{
		internalTweenInProgress = true;
		
        HOTween.To(parent, tweenDuration, new TweenParms().Prop("localScale", onDownScale).Id(gameObject.name).Ease(EaseType.Linear)
									.OnComplete(OnButtonDownComplete));
	}
	
	void TweenOnButtonClick()
	{
		internalTweenInProgress = true;
		sq = new Sequence( new SequenceParms().OnComplete(OnButtonClickComplete).Id(gameObject.name));
        // Each half of the bounce takes half the duration; with 0.1, it grows for 0.05 s and
        // returns for 0.05 s.
        sq.Append(HOTween.To(parent, tweenDuration * 0.5f, new TweenParms().Prop("localScale", onUpScale).Id(gameObject.name).Ease(EaseType.Linear)));
        sq.Append(HOTween.To(parent, tweenDuration * 0.5f, new TweenParms().Prop("localScale", originalScale).Id(gameObject.name).Ease(EaseType.Linear)));
		sq.Play();			
	}
	
	void TweenOnButtonRelease()
	{
		internalTweenInProgress = true;
		
		sq = new Sequence( new SequenceParms().OnComplete(OnButtonReleaseComplete).Id(gameObject.name));
        sq.Append(HOTween.To(parent, tweenDuration * 0.5f, new TweenParms().Prop("localScale", onUpScale).Id(gameObject.name).Ease(EaseType.Linear)));
        sq.Append(HOTween.To(parent, tweenDuration * 0.5f, new TweenParms().Prop("localScale", originalScale).Id(gameObject.name).Ease(EaseType.Linear)));
		sq.Play();			
	}
	
	void OnButtonDownComplete()
	{
		internalTweenInProgress = false;
	}
	
	void OnButtonClickComplete()
	{
		//	tweenDuration 1frame을 뛰어야 한다. 
		//	Unity에 SendEvent는 즉시 실행되므로 tweenComplete 이후에 OnClick을 보낼 수 없다.
		//	자연스럽게 tweenComplete에서 sq.Play()한 뒤, 1frame을 뛰고, OnClickComplete에서 코루틴을 시작한다.
        internalTweenInProgress = false;
        // An empty method name means no message is sent, and only the bounce runs.
        if (string.IsNullOrEmpty(SendMessageOnClickMethodName)) return;		//	메세지 없으면 패스

		StartCoroutine(coDelayMessage());
	}
	
	IEnumerator coDelayMessage()
	{
        // Waits in 0.1 s steps while another tween from this button is running, then 0.15 s more
        // before sending, so the message arrives after the bounce has visibly finished.
        while (internalTweenInProgress == true)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.15f);
		DoSendMessage(SendMessageOnClickMethodName, uiItem);
	}
	
	void OnButtonReleaseComplete()
	{
		internalTweenInProgress = false;
	}
}
