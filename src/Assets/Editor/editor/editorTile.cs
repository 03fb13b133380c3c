/*
 * Shows one cell of the level editor grid. It stores the cell's grid coordinates and a type code,
 * and picks the tk2d sprite, mirroring and tint for that code. The same int is read as a BALLCOLOR
 * when the ball flag is set and as a TILETYPE otherwise, so callers must pass the flag that
 * matches the value.
 */
using UnityEngine;

public class editorTile : MonoBehaviour
{
    /// <summary>
    /// SetType dereferences this sprite, so it must be assigned before any SetType call.
    /// </summary>
    public tk2dSprite image;

    public int x;
    public int y;

    /// <summary>
    /// Raw code from the last SetType call; whether it is a tile or ball code depends on isBall.
    /// </summary>
    private int tileType;
    private bool isBall = false;

    public int GetTileType
    {
        get
        {
            return this.tileType;
        }
    }

    public bool IsBall
    {
        get
        {
            return isBall;
        }
    }

    public void SetPos(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Mirroring and tint are reset first so nothing carries over from the previous type; for
    /// example, a cell changed from DIRECTION_RIGHT to DIRECTION_LEFT would otherwise keep FlipX. A
    /// code that matches no case keeps the old sprite, but with these reset values.
    /// </summary>
    public void SetType(int type, bool isball = false)
    {
        this.tileType = type;
        this.isBall = isball;
        this.image.FlipX = false;
        this.image.color = Color.white;

        // Ball codes return early, so they are never matched against the tile cases even where the
        // numbers overlap.
        if(isball == true)
        {
            switch (type)
            {
                case (int)BALLCOLOR.GREEN:
                    {
                        this.image.SetSprite("ball");
                        break;
                    }
                case (int)BALLCOLOR.RED:
                    {
                        this.image.SetSprite("ball");
                        // Red is shown by tinting the shared ball sprite, not by using a separate
                        // sprite.
                        this.image.color = new Color(255f, 0, 0);
                        break;
                    }
            }

            return;
        }

        switch (type)
        {
            case (int)TILETYPE.NONFLIP:
                {
                    this.image.SetSprite("block_00");
                    break;
                }
            case (int)TILETYPE.BLOCK_UP_DOWN:
                {
                    this.image.SetSprite("block_02");
                    break;
                }
            case (int)TILETYPE.BLOCK_LEFT_RIGHT:
                {
                    this.image.SetSprite("block_05");
                    break;
                }
            case (int)TILETYPE.WARP:
                {
                    this.image.SetSprite("block_06");
                    break;
                }
            case (int)TILETYPE.DIRECTION_LEFT:
                {
                    this.image.SetSprite("block_03");
                    break;
                }
            // Right reuses the left arrow sprite, mirrored horizontally.
            case (int)TILETYPE.DIRECTION_RIGHT:
                {
                    this.image.FlipX = true;
                    this.image.SetSprite("block_03");
                    break;
                }
            case (int)TILETYPE.DIRECTION_UP:
                {
                    this.image.SetSprite("block_03_up");
                    break;
                }
            case (int)TILETYPE.DIRECTION_DOWN:
                {
                    this.image.SetSprite("block_03_down");
                    break;
                }
            case (int)TILETYPE.MAGNETIC:
                {
                    this.image.SetSprite("block_04");
                    break;
                }
            case (int)TILETYPE.LOCKED:
                {
                    this.image.SetSprite("block_07");
                    break;
                }
            case (int)TILETYPE.FLIP:
                {
                    this.image.SetSprite("block_08");

                    break;
                }
        }
    }
}
