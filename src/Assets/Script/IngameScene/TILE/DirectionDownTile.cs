/*
 * Arrow tile. GetNextMoveDir sends the ball down, and Update only drives the optional tile
 * animation.
 */
using UnityEngine;

public class DirectionDownTile : ITile
{
    public DirectionDownTile()
    {
    }

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.DIRECTION_DOWN);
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
        // If the cell below is off the board or blocking, a neighbouring magnet redirects the
        // ball; without a magnet the ball still goes down.
        if(CheckEndOfTile(ball, FLIPDIRECTION.DOWN))
        {
            if(magneticHost != null)
            {
                return magneticHostDir;
            }
        }

        return FLIPDIRECTION.DOWN;
    }
}
