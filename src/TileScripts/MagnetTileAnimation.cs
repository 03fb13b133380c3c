/*
 * Tile animation that reacts when a ball first comes near its tile: it shows a background and
 * steps through images at 30 per second, with a sound. A latch keyed by ball id stops it from
 * triggering again until that ball's squared distance exceeds tilehalfLength.
 */
using UnityEngine;
using System.Collections;

public class MagnetTileAnimation : ITileAnimation {

	public MeshRenderer[] images;
	public MeshRenderer bg;

	int touchBallIndex;
	private bool isPassForAnimation;

	void Awake() {
		Init ();
	}

	private void Init() {
		bg.enabled = false;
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

			// Only the first ball within range starts a play. The latch is released only by the
			// ball that set it.
			if (Mathf.Abs(diffPos.sqrMagnitude) <= BoardManager.Instance.tilehalfLength && isPassForAnimation == false) {
				isPassForAnimation = true;
				touchBallIndex = BoardManager.Instance.GetBalls[i].GetId;
				Play();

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
		int preIndex = 0;
		
		// Each image shows for 1/30 s while the previous one is hidden. Init then hides the
		// background and every image.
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
