/*
 * Drives a looping tutorial swipe hint. Awake resets the hint to a hidden, neutral pose. SetImage
 * turns the hint to face a direction, shows it, and builds a HOTween sequence: the child sprites
 * fade in, the line grows while the finger follows its tip, the sprites fade out, and the finger
 * jumps back to the start. Every tween and the sequence carry the id "ani", so killing that id
 * stops the whole hint before it is rebuilt or hidden.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class HintInfo : MonoBehaviour {

	const float horizontalHeight = -2.56f;
	const float verticalHeight = -4.6f;

	Transform myTransform;

	public GameObject parent;
	public Transform finger;
	public Transform line;
	public Transform start;
	public Transform end;

	public Transform slideTxT;
	
	
	void Awake() {
		this.myTransform = transform;
		Init ();
	}

	/// <summary>
	/// Restores the default pose: the hint sits at z -3 with no rotation or flip, the finger is on
	/// the start marker, the line is collapsed to zero width and everything is hidden. SetImage
	/// relies on this to undo the rotation or mirroring left by a previous direction.
	/// </summary>
	void Init() {
		myTransform.localPosition = new Vector3(0f, 0f, -3f);
		myTransform.localEulerAngles = Vector3.zero;
		myTransform.localScale = Vector3.one;

		finger.localScale = Vector3.one;
		finger.localEulerAngles = Vector3.zero;
		finger.localPosition = new Vector3 (start.localPosition.x, start.localPosition.y, start.localPosition.z);
		
		line.localScale = new Vector3 (0f, 1f, 1f);

		parent.SetActive (false);
		slideTxT.gameObject.SetActive (false);
	}


	/// <summary>
	/// NONE only stops the animation and leaves the hint hidden by Init.
	/// </summary>
	public void SetImage(FLIPDIRECTION dir) {
		if (dir == FLIPDIRECTION.NONE) {
			HOTween.Kill("ani");
			Init();
			return;
		}
		HOTween.Kill("ani");
		Init();

		// set hint position
		if (dir == FLIPDIRECTION.DOWN) {
			myTransform.localEulerAngles = new Vector3(0f, 0f, 270f);
			finger.localEulerAngles = new Vector3(0f, 0f, 90f);
		}
		else if (dir == FLIPDIRECTION.UP) {
			myTransform.localEulerAngles = new Vector3(0f, 0f, 90f);
			finger.localEulerAngles = new Vector3(0f, 0f, 270f);
		}
		else if (dir == FLIPDIRECTION.LEFT) {
			myTransform.localScale = new Vector3(-1f, 1f, 1f);
			finger.localScale = new Vector3(-1f, 1f, 1f);
		}
		parent.SetActive (true);
		slideTxT.gameObject.SetActive (true);

		// Vertical hints put the slide text at verticalHeight and horizontal ones at
		// horizontalHeight.
		if (dir == FLIPDIRECTION.DOWN || dir == FLIPDIRECTION.UP) {
			slideTxT.localPosition = new Vector3(0f, verticalHeight, 0f);
		}
		else if(dir == FLIPDIRECTION.LEFT || dir == FLIPDIRECTION.RIGHT) {
			slideTxT.localPosition = new Vector3(0f, horizontalHeight, 0f);
		}

		// Loops(-1) repeats the sequence until HOTween.Kill("ani") is called.
		Sequence thisSequence = new Sequence(new SequenceParms().Loops(-1).Id("ani"));

		tk2dSprite[] sprites = parent.GetComponentsInChildren<tk2dSprite>();
		for (int i = 0; i < sprites.Length; ++i) {
			// Each sprite starts transparent, and OnStart sets its alpha back to 0 whenever the
			// fade-in begins on a loop pass.
			sprites[i].color = new Color(1f, 1f, 1f, 0f);
			thisSequence.Insert(0f, HOTween.To(sprites[i], 0.9f, new TweenParms().Prop("color", Color.white).Id("ani").Ease(EaseType.EaseOutQuad).OnStart(delegate(TweenEvent data) {
				tk2dSprite tempSprite = (tk2dSprite)data.parms[0];
				tempSprite.color = new Color(1f, 1f, 1f, 0f);
			}, sprites[i])));
		}
		// From t=1 the line's x scale goes from 0 to 1. OnUpdate keeps the finger on the line's
		// tip: with end x of 4 and scale 0.5, the finger sits at x 2.
		thisSequence.Insert (1f, HOTween.To(line, 0.9f, new TweenParms().Prop("localScale", new Vector3 (1f, 1f, 1f)).Id("ani").Ease(EaseType.Linear).OnUpdate(delegate(){
			float newXPos = end.localPosition.x * line.localScale.x;
			finger.localPosition = new Vector3(newXPos, finger.localPosition.y, finger.localPosition.z);
		}))) ;
		
		for (int i = 0; i < sprites.Length; ++i) {
			thisSequence.Insert(2f, HOTween.To(sprites[i], 0.9f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Id("ani").Ease(EaseType.EaseOutQuad).OnStart(delegate(TweenEvent data) {
				tk2dSprite tempSprite = (tk2dSprite)data.parms[0];
				tempSprite.color = new Color(1f, 1f, 1f, 1f);
			}, sprites[i])));
		}
		// At t=3, after the fade-out, the finger goes back to the start marker for the next loop.
		thisSequence.InsertCallback (3f, delegate() {
			finger.localPosition = new Vector3 (start.localPosition.x, start.localPosition.y, start.localPosition.z);
		});
		thisSequence.Play ();
	}

}
