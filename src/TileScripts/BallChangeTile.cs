/*
 * Tile of type BALLCHANGE that runs its animation each frame. Balls keep their direction, except
 * at a tile end with a magnetic host, where the host's direction is returned.
 */
using UnityEngine;
using Holoville.HOTween;

public class BallChangeTile : ITile {

	// Update is called once per frame
	protected override void Update () {
		if (tileAnimation != null) {
			tileAnimation.UpdateAnimation (myTransform);
		}
	}

	protected override void SetCustomData() {
		SetTileType (TILETYPE.BALLCHANGE);
	}
	
	public override FLIPDIRECTION GetNextMoveDir(Ball ball) {
		if (CheckEndOfTile (ball)) {
			if (magneticHost != null) {
				return magneticHostDir;
			}
		}
		else if (CheckEndOfTile(ball, ball.GetDir)) {
			if (magneticHost != null){
				return magneticHostDir;
			}
		}
		
		return ball.GetDir;
	}
}
