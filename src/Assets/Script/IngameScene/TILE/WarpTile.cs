/*
 * Warp tile. It tells an arriving ball to warp, then sends a ball that is already in the WARP
 * state onward.
 */
using UnityEngine;

public class WarpTile : ITile
{
    public WarpTile()
    {
    }

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.WARP);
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
        // A warped ball leaves in its stored nextDirection, turned toward the magnet if that next
        // cell is an edge or blocked.
        if (ball.GetDir == FLIPDIRECTION.WARP)
        {
            if(CheckEndOfTile(ball, ball.nextDirection))
            {
                if(magneticHost != null)
                {
                    return magneticHostDir;
                }
            }

            return ball.nextDirection;
        }

        return FLIPDIRECTION.WARP;
    }
}
