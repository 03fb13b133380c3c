/*
 * Arrow tile. GetNextMoveDir sends the ball right, and Update only drives the optional tile
 * animation.
 */
using UnityEngine;

public class DirectionRightTile : ITile
{
    public DirectionRightTile()
    {
    }

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.DIRECTION_RIGHT);
    }

    protected override void Update()
    {
        if(tileAnimation != null)
        {
            tileAnimation.UpdateAnimation(myTransform);
        }
    }

    public override FLIPDIRECTION GetNextMoveDir(Ball ball)
    {
        // If the cell to the right is off the board or blocking, a neighbouring magnet redirects
        // the ball; without a magnet the ball still goes right.
        if(CheckEndOfTile(ball, FLIPDIRECTION.RIGHT))
        {
            if(magneticHost != null)
            {
                return magneticHostDir;
            }
        }

        return FLIPDIRECTION.RIGHT;
    }
}
