/*
 * Tile animation that reacts when a ball first comes near its tile: it flips the visible image
 * 180° about Z, swaps which image is shown, and calls ChangeBallType on that ball with a sound. A
 * latch keyed by ball id stops it from triggering again until that ball has moved away.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BCTileAnimation : ITileAnimation {

	public MeshRenderer[] images;
	public MeshRenderer bg;

	private bool isPassForAnimation;
	private int touchBallIndex;
	/// <summary>
	/// Indices into images, so two entries are expected. They are swapped after each flip.
	/// </summary>
	private int showImageIndex = 0;
	private int dontshowImageIndex = 1;

	void Awake() {
		Init ();
	}

	private void Init() {
		bg.enabled = false;
		images [showImageIndex].enabled = true;
		images [dontshowImageIndex].enabled = false;
	}

	public override void UpdateAnimation (Transform trans)
	{
		if (IsInit == false) {
			return;
		}
		
		if (BoardManager.Instance.GetBalls == null) {
			return;
		}

		Vector3 diffPos = Vector3.one;
		Vector3 ballPos = Vector3.one;
		Vector3 transPos = Vector3.one;


		for (int i = 0; i < BoardManager.Instance.GetBalls.Count; ++i) {
			ballPos = new Vector3(BoardManager.Instance.GetBalls[i].myTransform.localPosition.x, BoardManager.Instance.GetBalls[i].myTransform.localPosition.y, 0f);
			transPos = new Vector3(trans.parent.localPosition.x, trans.parent.localPosition.y, 0f);
			diffPos = ballPos - transPos;

			// The squared distance between the ball and the tile's parent is compared with
			// tilehalfLength. Only one ball holds the latch, and it is released when that same
			// ball's squared distance exceeds the threshold.
			if (Mathf.Abs(diffPos.sqrMagnitude) <= BoardManager.Instance.tilehalfLength && isPassForAnimation == false) {
				isPassForAnimation = true;
				touchBallIndex = BoardManager.Instance.GetBalls[i].GetId;
				Play();

				BoardManager.Instance.GetBalls[i].ChangeBallType();
				BMSoundHelper.Play("tileAction");
				return;
			}
			else if (isPassForAnimation && touchBallIndex == BoardManager.Instance.GetBalls[i].GetId 
			           && Mathf.Abs(diffPos.sqrMagnitude) > BoardManager.Instance.tilehalfLength) {
				isPassForAnimation = false;
			}
		}
	}

	protected override IEnumerator coPlay ()
	{
		if (isPlaying) {
			yield break;
		}
		
		isPlaying = true;
		bg.enabled = true;

		int temp = 0;
		Vector3 target = new Vector3(0f, 0f, 180f);
		Transform myTransform = images [showImageIndex].gameObject.GetComponent<Transform>();
		// On completion the shown and hidden indices swap, and Init shows the other image and
		// hides bg. isPlaying stays true until then, so overlapping plays are skipped.
		HOTween.To(myTransform, 0.25f, new TweenParms().Prop("localEulerAngles", target).Ease (EaseType.Linear).OnComplete(delegate(){
			temp = showImageIndex;
			showImageIndex = dontshowImageIndex;
			dontshowImageIndex = temp;
			Init();

			isPlaying = false;
		}));
	}
}
