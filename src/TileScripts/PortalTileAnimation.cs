/*
 * Tile animation that spins the tile's child named "front" every frame. It plays a sound once a
 * ball that reached the tile's centre moves away. Its coPlay shows nothing.
 */
using UnityEngine;
using System.Collections;

public class PortalTileAnimation : ITileAnimation {
	
	Transform frontImage;
	private bool isPassForAnimation;
	private int touchBallIndex;

	public override void UpdateAnimation (Transform trans)
	{
		if (IsInit == false) {
			return;
		}

		// The child is found by name once and then cached.
		if (frontImage == null) {
			for (int i = 0; i < trans.childCount; ++i) {
				if (trans.GetChild(i).gameObject.name.Equals("front"))
				{
					frontImage = trans.GetChild(i);
					break;
				}
			}
		}
		// Rotates 100 degrees per second about Z, scaled by frame time.
		frontImage.Rotate (0f, 0f, 100f * Time.deltaTime);

		Vector3 diffPos = Vector3.one;
		Vector3 ballPos = Vector3.one;
		Vector3 transPos = Vector3.one;
		
		
		for (int i = 0; i < BoardManager.Instance.GetBalls.Count; ++i) {
			ballPos = new Vector3(BoardManager.Instance.GetBalls[i].myTransform.localPosition.x, BoardManager.Instance.GetBalls[i].myTransform.localPosition.y, 0f);
			transPos = new Vector3(trans.parent.localPosition.x, trans.parent.localPosition.y, 0f);
			diffPos = ballPos - transPos;
			
			// A ball within squared distance 0.1 of the tile is recorded. The sound plays when
			// that same ball goes beyond squared distance 0.3.
			if (Mathf.Abs(diffPos.sqrMagnitude) > 0.3f 
			    && isPassForAnimation && touchBallIndex == BoardManager.Instance.GetBalls[i].GetId) {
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
		yield break;
	}
}
