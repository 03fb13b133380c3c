/*
 * Base class for the game board tiles, shared by every tile kind here. Tiles sit in BoardManager's
 * tile list at index x * cellSizey + y, and the helpers use that layout to reach neighbours.
 * SetMagneticHost writes host links into them, and CheckEndOfTile asks the neighbour in a
 * direction whether it blocks. Subclasses set their type in SetCustomData, which SetData calls,
 * and answer GetNextMoveDir for a ball on them. The rail setters choose the back sprite for the
 * path drawn across the tile.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ITile : MonoBehaviour
{
	/// <summary>
	/// Rotation in degrees for one flip about a single axis; NormalTile.PlayFlip tweens to this
	/// value.
	/// </summary>
	protected const float FLIP_LIMIT_DEGREE = 180.0f;
    /// <summary>
    /// Value of touchBallIndex that means no ball is assigned to flip this tile.
    /// </summary>
    public const int DONTTOUCHTILE = -1;

    #region MEMBER_VARIABLES
    protected int id;
    protected int x;
    protected int y;

    /// <summary>
    /// tileType is the current type and can change during play, while oldTileType keeps the type
    /// given to SetTileType. The rail setters test oldTileType, so a tile that has already turned
    /// to FLIP still gets its rail.
    /// </summary>
    protected TILETYPE tileType;
    protected TILETYPE oldTileType;
    protected bool isFliping;
    protected bool isFlipByHint = false;

    /// <summary>
    /// Direction in which the assigned ball crosses the tile, set by SetFlip. It decides the flip
    /// trigger, the tween axis and the mirroring of the back sprite.
    /// </summary>
    protected FLIPDIRECTION flipDir;
    protected float rotateSpeed = 500.0f;

    /// <summary>
    /// Id of the ball whose passage flips this tile; CheckCanFlip compares it with Ball.GetId.
    /// </summary>
    protected int touchBallIndex = DONTTOUCHTILE;

    protected RAILTYPE railType;
    /// <summary>
    /// Set true by the rail setters and cleared by SetData; NormalTile only polls for a flip once
    /// it is true.
    /// </summary>
    protected bool IsMakedRail = false;
    protected bool onBall = false;

    public tk2dSprite frontImage;
    public tk2dSprite backImage;

    public ITileAnimation tileAnimation;
    #endregion

    #region CUSTOM_PROPERTIES
    public bool OnBall
    {
        get
        {
            return this.onBall;
        }
    }
    /// <summary>
    /// Cached in Awake, so it is null before Awake runs.
    /// </summary>
    public Transform myTransform
    {
        get;
        set;
    }

    public bool IsFlipByHint
    {
        get
        {
            return this.isFlipByHint;
        }
    }

    public int GetTouchBallIndex
    {
        get
        {
            return touchBallIndex;
        }
    }

    public int GetId
    {
        get
        {
            return this.id;
        }
    }

    public int GetX
    {
        get
        {
            return this.x;
        }
    }

    public int GetY
    {
        get
        {
            return this.y;
        }
    }

    public TILETYPE GetTileType
    {
        get
        {
            return this.tileType;
        }
    }

    public TILETYPE GetOriginalTileType
    {
        get
        {
            return this.oldTileType;
        }
    }

    public bool IsFliping
    {
        get
        {
            return this.isFliping;
        }
    }

    /// <summary>
    /// Magnet next to this tile, written by that magnet's SetMagneticHost. Only Awake clears it, so
    /// the link survives SetData and ResetTile.
    /// </summary>
    public ITile magneticHost
	{
		get;
		set;
	}

	/// <summary>
	/// Direction from this tile toward magneticHost, returned by the GetNextMoveDir overrides.
	/// </summary>
	public FLIPDIRECTION magneticHostDir
	{
		get;
		set;
	}
    #endregion

    #region MONO_BEHAVIOUR_METHODS

    protected void Awake()
    {
        this.myTransform = transform;
        magneticHost = null;
    }
    #endregion

    #region CLASS_METHODS
    protected virtual void SetCustomData()
    {
    }

    /// <summary>
    /// Sets both the current and the original type, whereas ChangeType changes only the current
    /// one.
    /// </summary>
    protected void SetTileType(TILETYPE tileType)
    {
        this.tileType = tileType;
        this.oldTileType = tileType;
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Restores per-round state: clears the assigned ball and the rail flag, then lets the subclass
    /// reset its type. onBall is cleared after SetCustomData, so an override cannot leave it set.
    /// </summary>
    public void SetData(int id, int x, int y)
    {
        this.id = id;
        this.x = x;
        this.y = y;
        touchBallIndex = DONTTOUCHTILE;
        
        IsMakedRail = false;
        
        SetCustomData();
        onBall = false;
    }

    /// <summary>
    /// Undoes a flip and any rail drawing. It zeroes the rotations and local position, resets the
    /// back sprite and its mirroring, then reruns SetData with the same id and coordinates so the
    /// subclass type comes back.
    /// </summary>
    public void ResetTile()
    {
        this.frontImage.gameObject.transform.localEulerAngles = Vector3.zero;

        this.backImage.SetSprite("block_01_lock");
        this.backImage.FlipX = false;
        this.backImage.FlipY = false;

        myTransform.localEulerAngles = Vector3.zero;
        myTransform.localPosition = Vector3.zero;
        
        SetData(this.id, this.x, this.y);
    }
    
    public void ChangeType(TILETYPE tileType)
    {
        this.tileType = tileType;
    }

    /// <summary>
    /// Links each orthogonal neighbour, up to four, to this magnet with a direction pointing back
    /// at it; sides past the board edge are skipped. Example with cellSizey 5 and the magnet at x
    /// 2, y 3: the right neighbour is index 3 * 5 + 3 = 18 and gets LEFT. A neighbour shared by two
    /// magnets keeps the magnet that ran last.
    /// </summary>
    public void SetMagneticHost()
    {
        if(tileType != TILETYPE.MAGNETIC)
        {
            return;
        }
        
        int index = 0;
        int otherX = this.x + 1;

        if (otherX < BoardManager.Instance.cellSizex)
        {
            index = otherX * BoardManager.Instance.cellSizey + y;
            BoardManager.Instance.GetTileList[index].magneticHost = this;
            BoardManager.Instance.GetTileList[index].magneticHostDir = FLIPDIRECTION.LEFT;
        }

        otherX = this.x - 1;

        if (otherX >= 0)
        {
            index = otherX * BoardManager.Instance.cellSizey + y;
            BoardManager.Instance.GetTileList[index].magneticHost = this;
            BoardManager.Instance.GetTileList[index].magneticHostDir = FLIPDIRECTION.RIGHT;
        }

        // Moving DOWN raises y in CheckEndOfTile, so the neighbour at y + 1 is given UP to head
        // back to the magnet.
        int otherY = this.y + 1;

        if (otherY < BoardManager.Instance.cellSizey)
        {
            index = this.x * BoardManager.Instance.cellSizey + otherY;
            BoardManager.Instance.GetTileList[index].magneticHost = this;
            BoardManager.Instance.GetTileList[index].magneticHostDir = FLIPDIRECTION.UP;
        }

        otherY = this.y - 1;

        if (otherY >= 0)
        {
            index = this.x * BoardManager.Instance.cellSizey + otherY;
            BoardManager.Instance.GetTileList[index].magneticHost = this;
            BoardManager.Instance.GetTileList[index].magneticHostDir = FLIPDIRECTION.DOWN;
        }
    }

    /// <summary>
    /// Base tiles ignore flip requests; NormalTile overrides this.
    /// </summary>
    public virtual void SetFlip(int ballIndex, FLIPDIRECTION dir)
    {
    }
    
    public void SetOnBall(bool onball)
    {
        this.onBall = onball;
    }

    public virtual void PlayFlip(bool isAnimation = true)
    {
    }
    #endregion

    #region VIRTUAL_METHODS
    protected virtual void Update()
    {
    }

    /// <summary>
    /// Fires the flip once the assigned ball is more than half a tile past the tile's parent
    /// position along flipDir. For example, with flipDir RIGHT, parent x 0 and half length 0.5, a
    /// ball at x 0.6 triggers it. The isFliping guard stops later frames from restarting the flip
    /// while the tween runs.
    /// </summary>
    protected virtual void CheckCanFlip()
    {
        if(isFliping)
        {
            return;
        }

        if(BoardManager.Instance.GetBalls == null)
        {
            return;
        }
        
        Transform ballTransform;
        float tileHalfLength = BoardManager.Instance.tilehalfLength;

        for(int i = 0; i < BoardManager.Instance.GetBalls.Count; ++i)
        {
            ballTransform = BoardManager.Instance.GetBalls[i].myTransform;
            
            // Only the ball recorded by SetFlip can trigger this tile.
            if(touchBallIndex == BoardManager.Instance.GetBalls[i].GetId)
            {
                if (flipDir == FLIPDIRECTION.RIGHT)
                {
                    if (myTransform.parent.localPosition.x + tileHalfLength < ballTransform.localPosition.x)
                    {
                        PlayFlip();
                        BMSoundHelper.Play("tileFlip", false, 1f);
                    }
                }
                else if (flipDir == FLIPDIRECTION.LEFT)
                {
                    if (myTransform.parent.localPosition.x - tileHalfLength > ballTransform.localPosition.x)
                    {
                        PlayFlip();
                        BMSoundHelper.Play("tileFlip", false, 1f);
                    }
                }
                else if (flipDir == FLIPDIRECTION.UP)
                {
                    if (myTransform.parent.localPosition.y + tileHalfLength < ballTransform.localPosition.y)
                    {
                        PlayFlip();
                        BMSoundHelper.Play("tileFlip", false, 1f);
                    }
                }
                else if (flipDir == FLIPDIRECTION.DOWN)
                {
                    if (myTransform.parent.localPosition.y - tileHalfLength > ballTransform.localPosition.y)
                    {
                        PlayFlip();
                        BMSoundHelper.Play("tileFlip", false, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only a tile whose current type is FLIP blocks. The ball and direction arguments are unused
    /// here but let subclasses decide per ball or per direction.
    /// </summary>
    public virtual bool IsBlock(Ball ball)
    {
        if(tileType == TILETYPE.FLIP)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Overload that CheckEndOfTile calls on a neighbour.
    /// </summary>
    public virtual bool IsBlock(Ball ball, FLIPDIRECTION dir)
    {
        if(tileType == TILETYPE.FLIP)
        {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Returns NONE by default; each tile kind overrides this to steer a ball standing on it.
    /// </summary>
    public virtual FLIPDIRECTION GetNextMoveDir(Ball ball)
    {
        return FLIPDIRECTION.NONE;
    }

    /// <summary>
    /// Returns the first WARP tile in list order other than the given one, or null if there is
    /// none. With three or more warps, every warp except the first maps to the first.
    /// </summary>
    public ITile FindOrderWarp(ITile tile)
    {
        ITile warpTile = null;

        for (int i = 0; i < BoardManager.Instance.GetTileList.Count; ++i)
        {
            if (BoardManager.Instance.GetTileList[i].GetTileType == TILETYPE.WARP)
            {
                if (BoardManager.Instance.GetTileList[i] != tile)
                {
                    warpTile = BoardManager.Instance.GetTileList[i];

                    return warpTile;
                }
            }
        }

        return warpTile;
    }

    /// <summary>
    /// True when the tile sits on the board edge the ball is heading toward, for example a tile at
    /// x 5 with cellSizex 6 and a ball moving RIGHT. Any direction other than the four sides gives
    /// false.
    /// </summary>
    protected bool CheckEndOfTile(Ball ball)
    {
        if (ball.GetDir == FLIPDIRECTION.UP)
        {
            if (y <= 0)
            {
                return true;
            }
        }
        else if (ball.GetDir == FLIPDIRECTION.DOWN)
        {
            if (y >= BoardManager.Instance.cellSizey - 1)
            {
                return true;
            }
        }
        else if (ball.GetDir == FLIPDIRECTION.LEFT)
        {
            if (x <= 0)
            {
                return true;
            }
        }
        else if (ball.GetDir == FLIPDIRECTION.RIGHT)
        {
            if (x >= BoardManager.Instance.cellSizex - 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Steps one cell in dir and returns true if that cell is off the board or its tile blocks the
    /// ball. Example with cellSizey 5: a tile at y 4 with dir DOWN gives y 5, which is out of
    /// range, so the result is true. For a dir outside the four sides the cell does not move, so
    /// the tile tests itself.
    /// </summary>
    protected bool CheckEndOfTile(Ball ball, FLIPDIRECTION dir)
    {
        int cell_x = x;
        int cell_y = y;

        if (dir == FLIPDIRECTION.DOWN)
        {
            cell_y++;
        }
        else if (dir == FLIPDIRECTION.UP)
        {
            cell_y--;
        }
        else if (dir == FLIPDIRECTION.RIGHT)
        {
            cell_x++;
        }
        else if (dir == FLIPDIRECTION.LEFT)
        {
            cell_x--;
        }

        if (cell_y < 0 || cell_y >= BoardManager.Instance.cellSizey || cell_x < 0 || cell_x >= BoardManager.Instance.cellSizex)
        {
            return true;
        }
        
        // Same column-major layout as the tile list: x * cellSizey + y.
        int index = cell_x * BoardManager.Instance.cellSizey + cell_y;
        
        if (BoardManager.Instance.GetTileList[index].IsBlock(ball, dir))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Draws the rail for a ball passing through, from a name made of two directions joined by a
    /// slash. Each corner branch accepts a path and its reverse, such as RIGHT/DOWN and UP/LEFT,
    /// which share one sprite but keep separate rail types; the four reversals map to UTURN. Only
    /// tiles originally NONFLIP, BLOCK_UP_DOWN or BLOCK_LEFT_RIGHT take a rail; any other tile
    /// returns NONE and is left unchanged.
    /// </summary>
    public RAILTYPE SetRailImage(string name)
    {
        if (oldTileType == TILETYPE.NONFLIP || oldTileType == TILETYPE.BLOCK_UP_DOWN || oldTileType == TILETYPE.BLOCK_LEFT_RIGHT)
        {
            if (name.Equals("UP/UP") || name.Equals("DOWN/DOWN"))
            {
                // 수직 배경
                this.backImage.SetSprite("block_y_vertical");
                railType = RAILTYPE.VERTICAL;
            }
            else if (name.Equals("RIGHT/RIGHT") || name.Equals("LEFT/LEFT"))
            {
                // 수평 배경
                this.backImage.SetSprite("block_y_horizontal");
                railType = RAILTYPE.HORIZONTAL;
            }
            else if (name.Equals("RIGHT/DOWN") || name.Equals("UP/LEFT"))
            {
                // 왼쪽 아래 배경
                this.backImage.SetSprite("block_y_left-bottom");
                if (name.Equals("RIGHT/DOWN"))
                {
                    railType = RAILTYPE.RIGHT_DOWN;
                }
                else
                {
                    railType = RAILTYPE.UP_LEFT;
                }
            }
            else if (name.Equals("RIGHT/UP") || name.Equals("DOWN/LEFT"))
            {
                // 왼쪽 위 배경
                this.backImage.SetSprite("block_y_left-upper");
                if (name.Equals("RIGHT/UP"))
                {
                    railType = RAILTYPE.RIGHT_UP;
                }
                else
                {
                    railType = RAILTYPE.DOWN_LEFT;
                }
            }
            else if (name.Equals("LEFT/DOWN") || name.Equals("UP/RIGHT"))
            {
                // 오른쪽 아래
                this.backImage.SetSprite("block_y_right-bottom");
                if (name.Equals("LEFT/DOWN"))
                {
                    railType = RAILTYPE.LEFT_DOWN;
                }
                else
                {
                    railType = RAILTYPE.UP_RIGHT;
                }
            }
            else if (name.Equals("DOWN/RIGHT") || name.Equals("LEFT/UP"))
            {
                // 오른쪽 위
                this.backImage.SetSprite("block_y_right_upper");
                if (name.Equals("DOWN/RIGHT"))
                {
                    railType = RAILTYPE.DOWN_RIGHT;
                }
                else
                {
                    railType = RAILTYPE.LEFT_UP;
                }
            }
            else if (name.Equals("RIGHT/LEFT"))
            {
                //좌측 유턴
                this.backImage.SetSprite("block_o_left");
                railType = RAILTYPE.UTURN;
            }
            else if (name.Equals("LEFT/RIGHT"))
            {
                // 우측 유턴
                this.backImage.SetSprite("block_o_right");
                railType = RAILTYPE.UTURN;
            }
            else if (name.Equals("UP/DOWN"))
            {
                // 아래 유턴
                this.backImage.SetSprite("block_o_bottom");
                railType = RAILTYPE.UTURN;
            }
            else if (name.Equals("DOWN/UP"))
            {
                // 위 유턴
                this.backImage.SetSprite("block_o_upper");
                railType = RAILTYPE.UTURN;
            }

            // A name that matches no branch keeps the earlier sprite and railType, but the
            // mirroring, the rail flag and the return value still follow. Mirroring depends on
            // flipDir, so SetFlip must run first; with NONE both flags stay as they were.
            if (flipDir == FLIPDIRECTION.UP || flipDir == FLIPDIRECTION.DOWN)
            {
                this.backImage.FlipY = true;
                this.backImage.FlipX = true;
            }
            else if (flipDir == FLIPDIRECTION.RIGHT || flipDir == FLIPDIRECTION.LEFT)
            {
                this.backImage.FlipY = false;
                this.backImage.FlipX = false;
            }

            this.backImage.MakePixelPerfect();
            IsMakedRail = true;

            return railType;
        }

        return RAILTYPE.NONE;
    }

    /// <summary>
    /// Draws the starting segment from a single direction name. Unlike the other setters it does
    /// not check the original type, and any flipDir other than UP or DOWN, NONE included, clears
    /// the mirroring.
    /// </summary>
    public RAILTYPE SetRailFirstImage(string name)
    {
        if (name.Equals("UP"))
        {
            // 위쪽 맨앞
            this.backImage.SetSprite("block_g_upper");
            railType = RAILTYPE.VERTICAL;
        }
        else if (name.Equals("DOWN"))
        {
            // 아래쪽
            this.backImage.SetSprite("block_g_bottom");
            railType = RAILTYPE.VERTICAL;
        }
        else if (name.Equals("RIGHT"))
        {
            this.backImage.SetSprite("block_g_right");
            railType = RAILTYPE.HORIZONTAL;
        }
        else if (name.Equals("LEFT"))
        {
            // 왼쪽 앞
            this.backImage.SetSprite("block_g_left");
            railType = RAILTYPE.HORIZONTAL;
        }

        if (flipDir == FLIPDIRECTION.UP || flipDir == FLIPDIRECTION.DOWN)
        {
            this.backImage.FlipY = true;
            this.backImage.FlipX = true;
        }
        else
        {
            this.backImage.FlipY = false;
            this.backImage.FlipX = false;
        }

        this.backImage.MakePixelPerfect();
        IsMakedRail = true;

        return railType;
    }

    /// <summary>
    /// Draws the ending segment. As in SetRailImage, only the three plain original types are
    /// accepted, and each name picks the sprite for the opposite side, so UP gives the bottom
    /// piece.
    /// </summary>
    public RAILTYPE SetRailLastImage(string name)
    {
        if (oldTileType == TILETYPE.NONFLIP || oldTileType == TILETYPE.BLOCK_UP_DOWN || oldTileType == TILETYPE.BLOCK_LEFT_RIGHT)
        {
            if (name.Equals("UP"))
            {
                // 아래
                this.backImage.SetSprite("block_r_bottom");
                railType = RAILTYPE.VERTICAL;
            }
            else if (name.Equals("DOWN"))
            {
                // 위쪽
                this.backImage.SetSprite("block_r_upper");
                railType = RAILTYPE.VERTICAL;
            }
            else if (name.Equals("RIGHT"))
            {
                this.backImage.SetSprite("block_r_left");
                railType = RAILTYPE.HORIZONTAL;
            }
            else if (name.Equals("LEFT"))
            {
                this.backImage.SetSprite("block_r_right");
                railType = RAILTYPE.HORIZONTAL;
            }

            if (flipDir == FLIPDIRECTION.UP || flipDir == FLIPDIRECTION.DOWN)
            {
                this.backImage.FlipY = true;
                this.backImage.FlipX = true;
            }
            else
            {
                this.backImage.FlipY = false;
                this.backImage.FlipX = false;
            }

            this.backImage.MakePixelPerfect();
            IsMakedRail = true;

            return railType;
        }

        return RAILTYPE.NONE;
    }
}
