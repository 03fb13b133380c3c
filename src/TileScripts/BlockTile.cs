/*
 * Tile that blocks balls from every direction and never gives a move direction. Its Update does
 * nothing.
 */
using UnityEngine;
using Holoville.HOTween;

public class BlockTile : ITile {
	
	protected override void SetCustomData() {
		SetTileType (TILETYPE.BLOCK_ALL);
	}
	
	protected override void Update () {
	}
	
	public override bool IsBlock(Ball ball) {
		return true;
	}
	
	public override bool IsBlock(Ball ball, FLIPDIRECTION dir) {
		return true;
	}
	
	public override FLIPDIRECTION GetNextMoveDir(Ball ball) {
		return FLIPDIRECTION.NONE;
	}
}
