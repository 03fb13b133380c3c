/*
 * Tile that blocks vertical travel and lets horizontal travel through. A horizontal SetFlip marks
 * it FLIP and arms it, and Update then calls CheckCanFlip each frame once a rail exists. PlayFlip
 * rotates it 180° about Y, after which it blocks every direction.
 */
using UnityEngine;
using Holoville.HOTween;

public class BlockUDTile : ITile {
	bool canFlip;

	// Update is called once per frame
	protected override void Update () {
		if (canFlip && IsMakedRail) {
			CheckCanFlip();
		}
	}

	protected override void SetCustomData() {
		SetTileType (TILETYPE.BLOCK_UP_DOWN);
		canFlip = false;
	}

	/// <summary>
	/// Once the tile is FLIP it blocks everything; before that it blocks UP and DOWN only. The
	/// second overload tests a given direction instead of the ball's.
	/// </summary>
	public override bool IsBlock(Ball ball) {
		if (tileType == TILETYPE.FLIP) {
			return true;
		}
		
		if (ball.GetDir == FLIPDIRECTION.UP || ball.GetDir == FLIPDIRECTION.DOWN) {
			return true;
		}
		
		return false;
	}
	
	public override bool IsBlock(Ball ball, FLIPDIRECTION dir) {
		if (tileType == TILETYPE.FLIP) {
			return true;
		}
		
		if (dir == FLIPDIRECTION.UP || dir == FLIPDIRECTION.DOWN) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// NONE means the ball cannot go on. Horizontal movement continues, and at a tile end with a
	/// magnetic host it takes the host's direction.
	/// </summary>
	public override FLIPDIRECTION GetNextMoveDir(Ball ball) {
		if (tileType == TILETYPE.FLIP) {
			return FLIPDIRECTION.NONE;
		}
		
		if (ball.GetDir == FLIPDIRECTION.LEFT || ball.GetDir == FLIPDIRECTION.RIGHT) {
			if (CheckEndOfTile (ball)) {
				if (magneticHost != null) {
					return magneticHostDir;
				}
			}
			else if (CheckEndOfTile(ball, ball.GetDir)) {
				if (magneticHost != null) {
					return magneticHostDir;
				}
			}
			
			return ball.GetDir;
		}
		
		return FLIPDIRECTION.NONE;
	}

	/// <summary>
	/// Vertical directions are ignored.
	/// </summary>
	public override void SetFlip(int ballIndex, FLIPDIRECTION dir) {
		if (dir == FLIPDIRECTION.LEFT || dir == FLIPDIRECTION.RIGHT) {
			tileType = TILETYPE.FLIP;
			touchBallIndex = ballIndex;
			flipDir = dir;
			canFlip = true;
		}
	}
	
	public override void PlayFlip(bool isAnimation = true) {
		isFliping = true;
		tileType = TILETYPE.FLIP;
		touchBallIndex = DONTTOUCHTILE;
		
		Vector3 target = new Vector3(0f, 180f, 0f);
		// A duration of 0 applies the flip with no visible animation. canFlip is cleared only when
		// the tween completes.
		float duration = isAnimation ? 0.2f : 0.0f;
		HOTween.To(myTransform, duration, new TweenParms().Prop("localEulerAngles", target).Ease(EaseType.Linear).OnComplete(delegate() {
			isFliping = false;
			backImage.Build();
			canFlip = false;
		}));
	}
}
