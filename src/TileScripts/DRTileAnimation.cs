/*
 * Tile animation that plays a frame-by-frame sequence after a ball has passed over its tile's
 * centre. A ball within squared distance 0.1 of the tile is recorded. When that same ball later
 * goes beyond squared distance 0.3, the frames play once with a sound.
 */
using UnityEngine;
using System.Collections;

public class DRTileAnimation : ITileAnimation {

	public MeshRenderer[] images;

	private bool isPassForAnimation;
	private int touchBallIndex;

	void Awake() {
		Init ();
	}

	private void Init() {
		for (int i = 0; i < images.Length; ++i) {
			images[i].enabled = false;
		}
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
			
			// The gap between 0.1 and 0.3 means the ball must clearly leave before anything plays.
			// Any ball near the centre overwrites touchBallIndex.
			if (Mathf.Abs(diffPos.sqrMagnitude) > 0.3f 
			    && isPassForAnimation && touchBallIndex == BoardManager.Instance.GetBalls[i].GetId) {
				Play();

				BMSoundHelper.Play("tileAction");
				isPassForAnimation = false;
				return;
			}
			else if (Mathf.Abs(diffPos.sqrMagnitude) < 0.1f) {
				touchBallIndex = BoardManager.Instance.GetBalls[i].GetId;
				isPassForAnimation = true;
			}
		}
	}

	protected override IEnumerator coPlay ()
	{
		if (isPlaying) {
			yield break;
		}
		
		isPlaying = true;

		int preIndex = 0;
		// Shows each image in turn for 1/30 s and hides the one before it, then Init hides them
		// all. Three images take about 0.1 s.
		for (int i = 0; i < images.Length; ++i) {
			preIndex = i - 1;
			if (preIndex >= 0) {
				images[preIndex].enabled = false;
			}
			images[i].enabled = true;
			yield return new WaitForSeconds(1.0f/30.0f);
		}
		
		Init ();
		isPlaying = false;
	}
}
