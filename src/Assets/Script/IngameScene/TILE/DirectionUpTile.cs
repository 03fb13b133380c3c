/*
 * Arrow tile. GetNextMoveDir sends the ball up, and Update only drives the optional tile
 * animation.
 */
using UnityEngine;

public class DirectionUpTile : ITile
{
    public DirectionUpTile()
    {
    }

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.DIRECTION_UP);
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
        // If the cell above is off the board or blocking, a neighbouring magnet redirects the
        // ball; without a magnet the ball still goes up.
        if(CheckEndOfTile(ball, FLIPDIRECTION.UP))
        {
            if(magneticHost != null)
            {
                return magneticHostDir;
            }
        }

        return FLIPDIRECTION.UP;
    }
}
