/*
 * Magnet tile. Its MAGNETIC type lets SetMagneticHost mark its neighbours, and GetNextMoveDir
 * gives every ball NONE.
 */
using UnityEngine;

public class MagnetTile : ITile
{
    public MagnetTile()
    {
    }

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.MAGNETIC);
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
        return FLIPDIRECTION.NONE;
    }
}
