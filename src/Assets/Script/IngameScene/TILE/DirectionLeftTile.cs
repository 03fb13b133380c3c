/*
 * Arrow tile. GetNextMoveDir sends the ball left, and Update only drives the optional tile
 * animation.
 */
using UnityEngine;

public class DirectionLeftTile : ITile
{
    public DirectionLeftTile()
    {
    }

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.DIRECTION_LEFT);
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
        // If the cell to the left is off the board or blocking, a neighbouring magnet redirects
        // the ball; without a magnet the ball still goes left.
        if(CheckEndOfTile(ball, FLIPDIRECTION.LEFT))
        {
            if(magneticHost != null)
            {
                return magneticHostDir;
            }
        }
        
        return FLIPDIRECTION.LEFT;
    }
}
