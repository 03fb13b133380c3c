/*
 * Plain floor tile that becomes a one-time flipping tile once a ball crosses it. SetFlip marks it
 * FLIP at once, so IsBlock reports it as blocking, and records the ball and the direction. Update
 * then polls CheckCanFlip once a rail image exists, and PlayFlip tweens the 180 degree turn and
 * stops the polling when the tween completes.
 */
using UnityEngine;
using Holoville.HOTween;

public class NormalTile : ITile
{
    bool canFlip = false;
    
	public NormalTile()
	{
	}

    protected override void SetCustomData()
    {
        SetTileType(TILETYPE.NONFLIP);
        canFlip = false;
    }

    protected override void Update()
    {
        if(canFlip && IsMakedRail)
        {
            CheckCanFlip();
        }
    }

    public override FLIPDIRECTION GetNextMoveDir(Ball ball)
    {
        if(tileType == TILETYPE.FLIP)
        {
            return FLIPDIRECTION.NONE;
        }

        // A neighbouring magnet pulls the ball first; the pull is skipped only when the last tile
        // in the ball's path was MAGNETIC.
        if(magneticHost != null && ball.GetPathData.GetLastTileType() != TILETYPE.MAGNETIC)
        {
            return magneticHostDir;
        }

        if(CheckEndOfTile(ball))
        {
            if (magneticHost != null)
            {
                return magneticHostDir;
            }    

			return FLIPDIRECTION.NONE;
        }

		// Reaching this point with a host means the last tile was MAGNETIC. A blocked next cell
		// then sends the ball toward the host; otherwise the ball keeps its direction.
		if(CheckEndOfTile(ball, ball.GetDir))
        {
            if(magneticHost != null)
            {
                return magneticHostDir;
            }
        }

        return ball.GetDir;
    }

    public override void SetFlip(int ballIndex, FLIPDIRECTION dir)
    {
        tileType = TILETYPE.FLIP;
        touchBallIndex = ballIndex;
        flipDir = dir;
        canFlip = true;
    }
    
    public override void PlayFlip(bool isAnimation = true)
    {
        isFliping = true;
        tileType = TILETYPE.FLIP;
        
        Vector3 angle = new Vector3();

        if(flipDir == FLIPDIRECTION.LEFT || flipDir == FLIPDIRECTION.RIGHT)
        {
            angle = new Vector3(0.0f, FLIP_LIMIT_DEGREE, 0.0f);
        }
        else if(flipDir == FLIPDIRECTION.UP || flipDir == FLIPDIRECTION.DOWN)
        {
            angle = new Vector3(FLIP_LIMIT_DEGREE, 0.0f, 0.0f);
        }

        // A zero duration when isAnimation is false turns the tile at once, yet still goes through
        // OnComplete.
        float duration = 0.2f;

        if(!isAnimation)
        {
            duration = 0.0f;
        }

        HOTween.To(myTransform, duration
                    , new TweenParms()
                    .Prop("localEulerAngles", angle)
                    .Ease(EaseType.Linear)
                    .OnComplete(() =>
                                {
                                    isFliping = false;

                                    this.backImage.Build();
                                    canFlip = false;
                                }));
    }
}
