/*
 * Moves a ball across the tile grid held by BoardManager and animates the moves with HOTween.
 * StartMoveBall runs coSearchPath, which steps from cell to cell. At each step it checks the board
 * bounds, blocking tiles and the other ball's target cell, and asks each tile for the next
 * direction. Each tile it passes is recorded in PathData, and its position goes into a local
 * buffer. When the direction changes, the buffer is played by PlayMoveBall, and the coroutine
 * waits while isMoving is set. At the end it plays a short bump and commits the final cell to x
 * and y. PlayClearAnimation later replays the whole recorded path, bending rail tiles into arcs
 * through RailPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Ball : MonoBehaviour {
	/// <summary>
	/// Also used as this ball's index in BoardManager's ball list: FindOrderBall skips that index.
	/// The tween ids "{id}_move" and "{id}_last" are built from it.
	/// </summary>
	private int id;
	private int x;
	private int y;
	/// <summary>
	/// The start cell, set by SetPos, which ResetBall and ResetBallForHint return to.
	/// </summary>
	private int startx;
	private int starty;
	
	private BALLTYPE type;
	private BALLTYPE originalType;

	/// <summary>
	/// The cell held when the last move began. PlayLastAnimation compares it with the final cell to
	/// choose the bump size.
	/// </summary>
	private int oldx;
	private int oldy;

	/// <summary>
	/// isMoving is true from PlayMoveBall until the tween's MoveComplete callback, and coSearchPath
	/// polls it. isMovingFinish stays false for the whole coSearchPath run.
	/// </summary>
	private bool isMoving;
	private bool isMovingFinish = true;
	
	private FLIPDIRECTION lastDirection;
	private FLIPDIRECTION moveDirection;
	
	/// <summary>
	/// Becomes true only when the walk loop runs at least once, so it reports whether this move
	/// went anywhere.
	/// </summary>
	public bool haveMoved;

	private PathData pathData;

	public Transform myTransform {get;set;}

	public tk2dSprite ballImage;

	public FLIPDIRECTION nextDirection {get;set;}
	/// <summary>
	/// The cell the ball is heading to during a walk. The other ball's CheckOrderBall reads it to
	/// avoid collisions, and SearchPathAndMoveComplete copies it into x and y.
	/// </summary>
	public int nextmoveBallx {get;set;}
	public int nextmoveBally {get;set;}
	public PathData GetPathData { get{return pathData;} }

	public int GetId { get{return id;} }
	public int GetX { get{return x;} }
	public int GetY { get{return y;} }
	public int StartX { get{return startx;} }
	public int StartY { get{return starty;} }
	public int GetOldx { get{return oldx;} }
	public int GetOldy { get{return oldy;} }
	public BALLTYPE GetBallType { get{return type;} }
	public BALLTYPE GetOriginalBallType { get{return originalType;} }
	public FLIPDIRECTION GetDir { get{return moveDirection;} }
	public FLIPDIRECTION GetLastDir { get{return lastDirection;} }

	/// <summary>
	/// Duration of one path tween: point count × 0.12 × 0.8 seconds, so 5 points give 0.48s.
	/// </summary>
	float moveTime;

	/// <summary>
	/// Sets the coroutine's per-step wait: 1/60 of a second.
	/// </summary>
	int fps = 60;


	/// <summary>
	/// Buffers positions for the current straight run. PlayMoveBall reads it, and MoveComplete
	/// clears it.
	/// </summary>
	List<PathInfo> path;

	public struct PathInfo
	{
		public Vector3 pos;
		public FLIPDIRECTION dir;
		public PathInfo(Vector3 pos, FLIPDIRECTION dir)
		{
			this.pos = pos;
			this.dir = dir;
		}
	}

	void Awake()
	{
		myTransform = transform;
	}

	#region 데이터 토대 공 생성 할떄 사용
	/// <summary>
	/// Tints REVERSE balls red and NORMAL balls white; other types keep their colour. pathData is
	/// created only once, so a reset leaves the recorded path in place.
	/// </summary>
	public void SetData(int id, BALLTYPE type)
	{
		this.id = id;
		this.type = type;
		this.originalType = type;

		if(type == BALLTYPE.REVERSE)
		{
			ballImage.color = new Color(255,0,0);
		}
		else if(type == BALLTYPE.NORMAL)
		{
			ballImage.color = new Color(255,255,255);
		}

		if(pathData == null)
		{
			pathData = new PathData();
		}
	}

	/// <summary>
	/// Also overwrites the start cell, so whatever cell is passed here becomes the cell ResetBall
	/// returns to.
	/// </summary>
	public void SetPos(int x, int y)
	{
		this.x = x;
		this.y = y;

		nextmoveBallx = x;
		nextmoveBally = y;

		startx = x;
		starty = y;

		isMovingFinish = true;
	}
	#endregion

	#region 초기화
	public void ResetBall()
	{
		SetData(id, originalType);
		SetPos(startx, starty);
		// The tile list is laid out column by column: index = x*cellSizey + y. With cellSizey 7,
		// cell (2,3) is index 17.
		int index = startx*BoardManager.Instance.cellSizey + starty;
		myTransform.localPosition = BoardManager.Instance.GetTileList[index].myTransform.parent.localPosition;
	}

	/// <summary>
	/// Puts the ball on the last tile recorded in pathData, or on its start cell if nothing was
	/// recorded. The original type and colour are then restored.
	/// </summary>
	public void ResetBallForHint()
	{
		isMovingFinish = true;
		if(pathData.GetPathTile.Count>0) 
		{
			myTransform.localPosition = pathData.GetPathTile[pathData.GetPathTile.Count-1].tile.myTransform.parent.localPosition;
			x = pathData.GetPathTile[pathData.GetPathTile.Count-1].tile.GetX;
			y = pathData.GetPathTile[pathData.GetPathTile.Count-1].tile.GetY;
		}
		else 
		{
			int index = startx*BoardManager.Instance.cellSizey + starty;
			myTransform.localPosition = BoardManager.Instance.GetTileList[index].myTransform.parent.localPosition;
			x = startx;
			y = starty;
		}
		SetData(id, originalType);
	}
	#endregion

	#region 시작

	/// <summary>
	/// 진행방향 설정
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name="direction">Direction.</param>
	FLIPDIRECTION JudgeDirection(FLIPDIRECTION direction)
	{
		if (type == BALLTYPE.REVERSE) 
		{
			if(direction == FLIPDIRECTION.UP)
			{
				direction = FLIPDIRECTION.DOWN;
			}
			else if(direction == FLIPDIRECTION.DOWN)
			{
				direction = FLIPDIRECTION.UP;
			}
			else if(direction == FLIPDIRECTION.LEFT)
			{
				direction = FLIPDIRECTION.RIGHT;
			}
			else if(direction == FLIPDIRECTION.RIGHT)
			{
				direction = FLIPDIRECTION.LEFT;
			}
		}

		return direction;
	}

	/// <summary>
	/// 공 이동
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void StartMoveBall(FLIPDIRECTION direction)
	{
		direction = JudgeDirection(direction);
		// Finishes any running bump tween at once, so the new walk starts from the tile centre and
		// not mid-bump.
		string id = string.Format("{0}_last", this.id);
		HOTween.Complete(id);
		StartCoroutine(coSearchPath(direction));
	}

	/// <summary>
	/// 공 색깔 변경
	/// </summary>
	public void ChangeBallType()
	{
		if(type == BALLTYPE.NORMAL)
		{
			type = BALLTYPE.REVERSE;
		}
		else if(type == BALLTYPE.REVERSE)
		{
			type = BALLTYPE.NORMAL;
		}

		if(type == BALLTYPE.REVERSE)
		{
			ballImage.color = new Color(255,0,0);
		}
		else if(type == BALLTYPE.NORMAL)
		{
			ballImage.color = new Color(255,255,255);
		}
	}

	#endregion

	#region 공 속도 관련
	public bool IsMoving 
	{
		get{return isMoving;}
	}
	public bool IsMovingFinish
	{
		get{return isMovingFinish;}
	}
	#endregion

	#region 이동 애니메이션 시작
	IEnumerator coSearchPath(FLIPDIRECTION dir)
	{
		haveMoved = false;
		if(path == null) path = new List<PathInfo>();
		path.Clear();
		oldx = x;
		oldy = y;
		moveDirection = dir;
		nextDirection = dir;
		lastDirection = dir;

		isMovingFinish = false;

		nextmoveBallx = GetX;
		nextmoveBally = GetY;

		float waitTime = 1f/fps;
		int index = 0;
		int half = 0;
		int count = 0;
		int factorx = 0;
		int factory = 0;

		// The loop runs only if the first neighbour in this direction is on the board, is not
		// blocked, and is not the other ball's target.
		if(!CheckEndOfTile(nextmoveBallx, nextmoveBally, moveDirection) && !CheckBlock(nextmoveBallx, nextmoveBally, moveDirection) && !CheckOrderBall(nextmoveBallx, nextmoveBally, moveDirection))
		{
			while(moveDirection != FLIPDIRECTION.NONE)
			{
				haveMoved = true;
				if(!CheckOrderBall(nextmoveBallx, nextmoveBally, moveDirection))
				{
					// Records the current cell, flips the tile, marks it empty and adds it to
					// PathData (and to the hint path when hints are on).
					index = nextmoveBallx*BoardManager.Instance.cellSizey + nextmoveBally;

					#region 이동 시작 *** 여기가 타일 정보를 가져가는 곳 *** 
					path.Add(new PathInfo(BoardManager.Instance.GetTileList[index].myTransform.parent.localPosition, moveDirection));
					BoardManager.Instance.GetTileList[index].SetFlip(id, moveDirection);
					BoardManager.Instance.GetTileList[index].SetOnBall(false);

					pathData.AddPath(BoardManager.Instance.GetTileList[index]);

					if(BoardManager.Instance.IsHintPath)
					{
						pathData.AddHintPath(BoardManager.Instance.GetTileList[index]);
					}

					count++;
					factorx = nextmoveBallx;
					factory = nextmoveBally;

					// Works out the neighbour in the current direction. For WARP, the neighbour is
					// the paired warp tile, and the first buffered position is dropped.
					if(moveDirection == FLIPDIRECTION.DOWN)
					{
						factory += 1;
					}
					else if(moveDirection == FLIPDIRECTION.UP)
					{
						factory -= 1;
					}
					else if(moveDirection == FLIPDIRECTION.RIGHT)
					{
						factorx += 1;
					}
					else if(moveDirection == FLIPDIRECTION.LEFT)
					{
						factorx -= 1;
					}
					else if(moveDirection == FLIPDIRECTION.WARP)
					{
						if(path.Count>0) path.RemoveAt(0);

						ITile tile = BoardManager.Instance.GetTileList[index].FindOrderWarp(BoardManager.Instance.GetTileList[index]);
						factorx = tile.GetX;
						factory = tile.GetY;
					}

					// An on-board, free neighbour supplies the next direction. The ball advances
					// only if that tile does not block it; otherwise it stays put and the checks
					// below end the walk.
					if(!CheckEndOfTile(factorx, factory) && !CheckOrderBall(factorx, factory))
					{
						index = factorx*BoardManager.Instance.cellSizey + factory;
						nextDirection = BoardManager.Instance.GetTileList[index].GetNextMoveDir(this);
						lastDirection = moveDirection;
						if(!BoardManager.Instance.GetTileList[index].IsBlock(this))
						{
							nextmoveBallx = factorx;
							nextmoveBally = factory;
						}

						// If the following step would leave the board, hit a block or run into the
						// other ball, nextDirection becomes NONE. lastDirection keeps the way the
						// bump should point.
						if(CheckEndOfTile(nextmoveBallx, nextmoveBally, nextDirection)
						   || CheckBlock(nextmoveBallx, nextmoveBally, nextDirection)
						   || CheckOrderBall(nextmoveBallx, nextmoveBally, nextDirection)
						   )
						{
							lastDirection = nextDirection;
							nextDirection = FLIPDIRECTION.NONE;
						}
					}
					else
					{
						lastDirection = moveDirection;
						nextDirection = FLIPDIRECTION.NONE;
					}
					#endregion
				}
				else
				{
					lastDirection = moveDirection;
					nextDirection = FLIPDIRECTION.NONE;
				}

				// Waits one 1/60s step per cell.
				yield return new WaitForSeconds(waitTime);

				#region 꺾이며 이동 , 연쇄 이동(다른 공도 이동하게 되는 경우) 처리
				// On a turn or a stop, the turning cell is added with its new direction. The
				// buffered run is then played, and the coroutine waits until the tween callback
				// clears isMoving.
				if(moveDirection != nextDirection )
				{
					index = nextmoveBallx*BoardManager.Instance.cellSizey + nextmoveBally;
					if(!BoardManager.Instance.GetTileList[index].IsBlock(this) && !CheckOrderBall(nextmoveBallx, nextmoveBally))
					{
						path.Add(new PathInfo(BoardManager.Instance.GetTileList[index].myTransform.parent.localPosition, nextDirection));
						BoardManager.Instance.GetTileList[index].SetOnBall(true);
						pathData.AddPath(BoardManager.Instance.GetTileList[index]);

						if(BoardManager.Instance.IsHintPath)
						{
							pathData.AddHintPath(BoardManager.Instance.GetTileList[index]);
						}
					}

					if(path.Count > 0)
					{
						PlayMoveBall();
						count = 0;
					}
					while(isMoving)
					{
						yield return new WaitForSeconds(waitTime);
					}
				}
				#endregion

				// moveDirection takes the new direction, so the loop ends once it is NONE. The
				// swapped-in nextDirection is overwritten on the next pass.
				FLIPDIRECTION temp = nextDirection;
				nextDirection = moveDirection;
				moveDirection = temp;
			}
		}

		Debug.Log(haveMoved);
		PlayLastAnimation();
		SearchPathAndMoveComplete();
	}

	/// <summary>
	/// Commits the final cell and clears the movement flags. It runs after the last run's tween has
	/// finished, because the loop waited on isMoving.
	/// </summary>
	void SearchPathAndMoveComplete()
	{
		nextDirection = FLIPDIRECTION.NONE;
		moveDirection = FLIPDIRECTION.NONE;
		x = nextmoveBallx;
		y = nextmoveBally;

		isMovingFinish = true;
		isMoving = false;
	}

	/// <summary>
	/// Tween completion callback. Clearing the buffer makes the next run start from the turning
	/// cell alone.
	/// </summary>
	void MoveComplete()
	{
		isMoving = false;
		path.Clear();

		x = nextmoveBallx;
		y = nextmoveBally;
	}

	/// <summary>
	/// Splits the buffer at WARP entries. Each piece snaps to its first point with a zero-length
	/// tween, then follows a linear path if it holds more than one point. So the ball jumps between
	/// warp tiles instead of sliding.
	/// </summary>
	void PlayMoveBall()
	{
		string id = string.Format("{0}_move", this.id);

		Sequence seq = new Sequence(new SequenceParms().Id(id)
		                            .OnComplete(MoveComplete));

		List<Vector3> pathVector = new List<Vector3>();

		for(int i=0; i<path.Count; ++i)
		{
			pathVector.Add(path[i].pos);

			if(path[i].dir == FLIPDIRECTION.WARP)
			{
				if(pathVector.Count>0)
				{
					seq.Append(
						HOTween.To(
							myTransform,
							0f,
							"localPosition",
							pathVector[0]
					           ));
					if (pathVector.Count>1)
					{
						moveTime = pathVector.Count*0.12f*0.8f;
						seq.Append(
							HOTween.To(
								myTransform,
								moveTime,
								new TweenParms().Prop(
									"localPosition",
									new Holoville.HOTween.Plugins.PlugVector3Path(pathVector.ToArray(), true, PathType.Linear),
									false
								)
								.Ease(EaseType.Linear)
							)
						);
					}
				}
				pathVector.Clear();
			}

		}

		if(pathVector.Count > 0)
		{
			seq.Append(
				HOTween.To(
					myTransform,
					0f,
					"localPosition",
					pathVector[0]
				)
			);
			if (pathVector.Count>1)
			{
				moveTime = pathVector.Count*0.12f*0.8f;

				seq.Append(
					HOTween.To(
						myTransform,
						moveTime,
						new TweenParms().Prop(
							"localPosition",
							new Holoville.HOTween.Plugins.PlugVector3Path(pathVector.ToArray(), true, PathType.Linear),
							false
							).Ease(EaseType.Linear)
					)
				);
			}
		}

		pathVector.Clear();
		pathVector = null;

		isMoving = true;

		seq.Play();

		HOTween.showPathGizmos = true;
	}

	void PlayLastAnimation()
	{
		string id = string.Format("{0}_last", this.id);

		Sequence seq = new Sequence(new SequenceParms().Id(id));

		// Nudges the ball from the final tile centre by r in lastDirection and back, 0.1s each
		// way. With tilehalfLength 40, r is 20 if the ball never left its cell and 10 if it moved.
		int index = nextmoveBallx*BoardManager.Instance.cellSizey + nextmoveBally;
		Vector3 origineVec = BoardManager.Instance.GetTileList[index].myTransform.parent.localPosition;
		Vector3 beforeVec = new Vector3(origineVec.x,origineVec.y,origineVec.z);
		Vector3 currentVec = new Vector3(origineVec.x,origineVec.y,origineVec.z);

		float r = BoardManager.Instance.tilehalfLength;
		if(oldx == nextmoveBallx && oldy == nextmoveBally)
		{
			r = r*0.5f;
		}
		else
		{
			r = r*0.25f;
		}
		if(lastDirection == FLIPDIRECTION.DOWN)
		{
			currentVec.y -= r;
		}
		else if(lastDirection == FLIPDIRECTION.UP)
		{
			currentVec.y += r;
		}
		else if(lastDirection == FLIPDIRECTION.RIGHT)
		{
			currentVec.x += r;
		}
		else if(lastDirection == FLIPDIRECTION.LEFT)
		{
			currentVec.x -= r;
		}

		seq.Append(
			HOTween.To(
				myTransform, 
				0.1f,
				new TweenParms().Prop(
					"localPosition", 
					currentVec
				)
				.Ease(EaseType.Linear)
			)
		);
		seq.Append(
			HOTween.To(
				myTransform, 
				0.1f,
				new TweenParms().Prop(
					"localPosition", 
					beforeVec
				)
				.Ease(EaseType.Linear)
			)
		);

		seq.Play();
	}
	#endregion

	#region 타일 속성 체크
	
	/// <summary>
	/// True when (x, y) lies outside the board.
	/// </summary>
	bool CheckEndOfTile(int x, int y) //맵 끝까지 이동되었는지
	{
		if(x>=0 && x<BoardManager.Instance.cellSizex && y>=0 && y<BoardManager.Instance.cellSizey )
		{
			return false;
		}
		else
		{
			return true;
		}
	}	

	/// <summary>
	/// Tests the neighbour in dir. NONE and WARP leave the cell unchanged, so the cell itself is
	/// tested.
	/// </summary>
	bool CheckEndOfTile(int x, int y, FLIPDIRECTION dir) //맵 끝까지 이동되었는지
	{
		if(dir == FLIPDIRECTION.DOWN)
		{
			y = y + 1;
		}
		else if(dir == FLIPDIRECTION.UP)
		{
			y = y - 1;
		}
		else if(dir == FLIPDIRECTION.RIGHT)
		{
			x = x + 1;
		}
		else if(dir == FLIPDIRECTION.LEFT)
		{
			x = x - 1;
		}
		if(x>=0 && x<BoardManager.Instance.cellSizex && y>=0 && y<BoardManager.Instance.cellSizey )
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Asks the current tile whether it blocks leaving in dir, then asks the neighbour about
	/// entering. No bounds check is made here, so callers run CheckEndOfTile first and rely on
	/// short-circuit order.
	/// </summary>
	bool CheckBlock(int x, int y, FLIPDIRECTION dir)
	{
		int index = x*BoardManager.Instance.cellSizey + y;
		if(BoardManager.Instance.GetTileList[index].IsBlock(this, dir))
		{
			return true;
		}
		else
		{
			if(dir == FLIPDIRECTION.DOWN)
			{
				y = y + 1;
			}
			else if(dir == FLIPDIRECTION.UP)
			{
				y = y - 1;
			}
			else if(dir == FLIPDIRECTION.RIGHT)
			{
				x = x + 1;
			}
			else if(dir == FLIPDIRECTION.LEFT)
			{
				x = x - 1;
			}
		}
		index = x*BoardManager.Instance.cellSizey + y;
		return BoardManager.Instance.GetTileList[index].IsBlock(this, dir);
	}

	/// <summary>
	/// True when the other ball's target cell equals (x, y); false when there is no other ball.
	/// </summary>
	bool CheckOrderBall(int x, int y)
	{
		Ball ball = FindOrderBall();
		if(ball == null)
		{
			return false;
		}
		if(ball.nextmoveBallx == x && ball.nextmoveBally == y)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same test on the neighbour in dir. The test is skipped when the other ball's next direction
	/// is WARP, since that ball is about to leave the cell.
	/// </summary>
	bool CheckOrderBall(int x, int y, FLIPDIRECTION dir)
	{
		Ball ball = FindOrderBall();
		if(ball == null)
		{
			return false;
		}
		if(dir == FLIPDIRECTION.DOWN)
		{
			y = y + 1;
		}
		else if(dir == FLIPDIRECTION.UP)
		{
			y = y - 1;
		}
		else if(dir == FLIPDIRECTION.RIGHT)
		{
			x = x + 1;
		}
		else if(dir == FLIPDIRECTION.LEFT)
		{
			x = x - 1;
		}
		
		if(ball.nextmoveBallx == x && ball.nextmoveBally == y && ball.nextDirection != FLIPDIRECTION.WARP)
		{
			return true;
		}
		return false;
	}
	#endregion

	/// <summary>
	/// 자기가 아닌 다른 공(공이 두개 일경우)
	/// </summary>
	/// <returns>The order ball.</returns>
	Ball FindOrderBall()
	{
		Ball myBall = null;
		for(int i=0; i<BoardManager.Instance.GetBalls.Count; ++i)
		{
			if(i==id) continue;

			myBall = BoardManager.Instance.GetBalls[i];
		}

		return myBall;
	}

	#region 공 도착 후 애니메이션
		/// <summary>
		/// 공 도착했을떄 애니메이션
		/// </summary>
	public void PlayClearAnimation(TweenDelegate.TweenCallback callBack)
	{
		List<Vector3> pathVector = new List<Vector3>();

		ITile tile = null;

		Sequence rolling;

		bool isWarp = false;

		float duration = 0f;

		int numPos = 0;

		myTransform.localPosition = pathData.GetPathTile[0].tile.myTransform.parent.localPosition;
		myTransform.localScale *= 0.55f;

		rolling = new Sequence(new SequenceParms().Id("clear").OnStart(()=>{BMSoundHelper.Play("rolling",true,1f);}).OnComplete(callBack));

		rolling.AppendInterval(0.15f);

		for(int i=0; i<pathData.GetPathTile.Count; ++i)
		{
			tile = pathData.GetPathTile[i].tile;

			// Only a warp tile that follows a non-warp tile ends a segment. The exit warp tile
			// right after it takes the else branch and opens the next segment with its plain
			// position.
			if(tile.GetTileType == TILETYPE.WARP && isWarp==false)
			{
				pathVector.Add(tile.myTransform.parent.localPosition);
				numPos++;

				duration = numPos*0.12f;

				if(pathVector.Count>0)
				{
					rolling.Append(
						HOTween.To(
							myTransform,
							0f,
							"localPosition",
							pathVector[0]
						)
					);

					
					if (pathVector.Count>1)
					{
						rolling.Append(
							HOTween.To(
								myTransform,
								duration,
								new TweenParms().Prop(
									"localPosition", 
									new Holoville.HOTween.Plugins.PlugVector3Path(pathVector.ToArray(), PathType.Linear)
								)
								.Ease(EaseType.Linear)
							)
						);
					}
				}
				isWarp = true;

				pathVector.Clear();
				numPos = 0;
			}
			else
			{
				RAILTYPE type = pathData.GetPathTile[i].railType;

				if(type >= RAILTYPE.UP_LEFT && type <= RAILTYPE.RIGHT_DOWN && tile.GetTileType != TILETYPE.WARP)
				{
					RailPos(type, tile, pathVector, BoardManager.Instance.tilehalfLength);
				}
				else
				{
					pathVector.Add(tile.myTransform.parent.localPosition);
				}
				numPos++;
				isWarp = false;
			}
		}

		duration = numPos*0.12f;

		if(pathVector.Count > 0)
		{
			rolling.Append(
				HOTween.To(
					myTransform,
					0f,
					"localPosition",
					pathVector[0]
				)
			);
			
			if (pathVector.Count>1)
			{
				rolling.Append(
					HOTween.To(
						myTransform,
						duration,
						new TweenParms().Prop(
							"localPosition",
							new Holoville.HOTween.Plugins.PlugVector3Path(pathVector.ToArray(), true, PathType.Linear),
							false
						).Ease(EaseType.Linear)
					)
				);
			}
		}

		rolling.Play();

		HOTween.showPathGizmos = true;
	}

	/// <summary>
	/// Adds quarter-circle points of radius r around a corner point offset (±r, ±r) from the tile
	/// centre. The start angle is a and the sweep sign is b. For UP_LEFT, the arc runs from 0° to
	/// 90° around (x−r, y−r), going from (x, y−r) to (x−r, y).
	/// </summary>
	void RailPos(RAILTYPE type, ITile tile, List<Vector3> posVec, float r)
	{
		float a = 0f;
		float b = 1f;
		
		Vector3 origin = tile.myTransform.parent.localPosition;

		if(type == RAILTYPE.DOWN_LEFT)
		{
			a = 360f;
			b = -1f;
			origin = new Vector3(origin.x-r, origin.y+r, origin.z);
		}
		else if(type == RAILTYPE.DOWN_RIGHT)
		{
			a = 180f;
			b = 1f;
			origin = new Vector3(origin.x+r, origin.y+r, origin.z);
		}
		else if(type == RAILTYPE.UP_LEFT)
		{
			a = 0f;
			b = 1f;
			origin = new Vector3(origin.x-r, origin.y-r, origin.z);
		}
		else if(type == RAILTYPE.UP_RIGHT)
		{
			a = 180f;
			b = -1f;
			origin = new Vector3(origin.x+r, origin.y-r, origin.z);
		}
		else if(type == RAILTYPE.LEFT_UP)
		{
			a = 270f;
			b = -1f;
			origin = new Vector3(origin.x+r, origin.y+r, origin.z);
		}
		else if(type == RAILTYPE.LEFT_DOWN)
		{
			a = 90f;
			b = 1f;
			origin = new Vector3(origin.x+r, origin.y-r, origin.z);
		}
		else if(type == RAILTYPE.RIGHT_UP)
		{
			a = 270f;
			b = 1f;
			origin = new Vector3(origin.x-r, origin.y+r, origin.z);
		}
		else if(type == RAILTYPE.RIGHT_DOWN)
		{
			a = 90f;
			b = -1f;
			origin = new Vector3(origin.x-r, origin.y-r, origin.z);
		}

		float theta = a;
		float time = 0f;

		Vector3 temp = Vector3.zero;
		float tempx = 0f;
		float tempy = 0f;
		// Samples time from 0 in steps of 0.2 while it stays at or below 1. The final sample at 1
		// depends on float rounding of the running sum.
		while (time <= 1.0f)
		{        
			theta = a+time*b*90f;
			tempx = Mathf.Cos(Mathf.PI*theta/180)*r + origin.x;
			tempy = Mathf.Sin(Mathf.PI*theta/180)*r + origin.y;
			temp = new Vector3(tempx, tempy , origin.z);

			posVec.Add(temp);
			time += 0.2f;
		}
	}
	#endregion
}
