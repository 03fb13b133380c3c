/*
 * Runs one board of a grid puzzle in which swipes roll every ball at once: SetData builds tiles
 * and balls from level data, then starts one coroutine that owns all moves. Mouse handlers turn a
 * press on the board object and a following drag into at most one direction, which goes into a
 * queue. The coroutine takes one direction at a time, moves all balls, records moves that changed
 * something, and then checks for a clear. A clear is reached when every hole or block tile holds a
 * ball, and it plays a skippable animation. The hint logic compares the recorded moves with the
 * stored solution.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;
using System.Linq;
using PriveLio.Diagnostics;
using System;
using PriveLio.Unity;
using Holoville.HOTween;

public class BoardManager : SingletonMonoBehaviour<BoardManager> {
	public delegate void DelegateMethod();
	public DelegateMethod OnStartMove;
	public DelegateMethod OnFinishMove;

	public delegate void DelegateBoolMethod(bool param);
	public DelegateBoolMethod OnClearAnimation;

	public FLIPDIRECTION[] GetSolveDir
	{
		get { return solveDir; }
	}

	/// <summary>
	/// Stored solution in step order, parsed from the level's strings in SetData; step n is the
	/// expected move once n inputs have been recorded.
	/// </summary>
	private FLIPDIRECTION[] solveDir;

	public List<InputInfo> GetInputList
	{
		get { return InputList; }
	}

	/// <summary>
	/// Moves that changed the board, oldest first, each flagged with whether it and every move
	/// before it followed the solution.
	/// </summary>
	private List<InputInfo> InputList;

	public bool IsHintPath
	{
		get { return isHintPath; }
	}

	private bool isHintPath;

	public GameObject[] tilePrefabs;
	private List<ITile> TileList;

	private GAMEMODE gameMode = GAMEMODE.GAME;

	public GameObject ballPrefab;
	public GameObject tileParent;

	private List<Ball> ballList;

	private bool isCheckGameClear;
	private bool isGameClear;
	public bool IsGameClear
	{
		get { return isGameClear; }
	}

	public bool UseHint
	{
		get;
		set;
	}

	bool isInit;
	public bool GetInit
	{
		get { return isInit; }
	}


	public List<ITile> GetTileList
	{
		get { return TileList; }
	}
	public List<Ball> GetBalls
	{
		get { return ballList; }
	}

	public int cellSizex { get; set; }
	public int cellSizey { get; set; }

	public bool InputProcessStart {
		get;
		set;
	}

	/// <summary>
	/// Tile index comes from the pieces order, and CheckCanMoveBall reads TileList as x * cellSizey
	/// + y, so the level data must list pieces in that column-major order.
	/// </summary>
	void CreateTile(int index, pieceInfo info)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(tilePrefabs[info.type], new Vector3 (0, 0, -1), Quaternion.identity);
		ITile tile = obj.GetComponentInChildren<ITile>();
		Debugger.Assert(tile != null);
		tile.SetData(index, info.x, info.y);
		TileList.Add(tile);
		obj.name = string.Format("{0},{1}", info.x, info.y);
		obj.transform.parent = tileParent.transform;
		obj.transform.localPosition = CalcPos(info.x, info.y, obj.transform.localPosition.z, cellSizex, cellSizey);
		obj.transform.localScale = CalcScale(cellSizex, cellSizey);
	}

	/// <summary>
	/// Directions waiting for the move coroutine; _OnMouseDown stops accepting presses once 10 are
	/// queued.
	/// </summary>
	Queue<FLIPDIRECTION> inputQueue;

	Coroutine enumeratorMoveball;
	/// <summary>
	/// Half the distance between the parents of the first two tiles, set only when the board has
	/// more than two tiles.
	/// </summary>
	public float tilehalfLength;

	void ClearBoard()
	{
		// Destroy is deferred until the end of the frame, so the child indices stay valid while
		// this loop walks the tile parent.
		if (InputList != null)
		{
			InputList.Clear();
		}
		if (ballList != null)
		{
			for (int i = 0; i < ballList.Count; i++)
			{
				GameObject.Destroy(ballList[i].gameObject);
			}
		}
		if (TileList != null)
		{
			for (int i = 0; i < tileParent.transform.childCount; ++i)
			{
				GameObject obj = tileParent.transform.GetChild(i).gameObject;
				GameObject.Destroy(obj);
			}
		}
	}
	void OnEnable()
	{
		InputManager.onMouseDown += _OnMouseDown;
		InputManager.onMouseDrag += _OnMouseDrag;
	}

	void OnDisable()
	{
		InputManager.onMouseDown -= _OnMouseDown;
		InputManager.onMouseDrag -= _OnMouseDrag;
	}

	/// <summary>
	/// Stopping the old coroutine first keeps it from moving balls that are about to be destroyed;
	/// isInit stays false until the end so presses are ignored while the board is rebuilt.
	/// </summary>
	public void SetData(TileInfo tileInfo, solveInfo solveInfo, GAMEMODE mode = GAMEMODE.GAME)
	{
		if (enumeratorMoveball != null)
		{
			StopCoroutine(enumeratorMoveball);
			enumeratorMoveball = null;
		}
		isInit = false;
		gameMode = mode;

		InputProcessStart = false;
		isGameClear = false;
		isCheckGameClear = false;
		isHintPath = false;

		ClearBoard();

		if (InputList == null)
		{
			InputList = new List<InputInfo>();
		}

		UseHint = false;
		if (solveInfo != null)
		{
			solveDir = new FLIPDIRECTION[solveInfo.solve.Length];
			for (int i = 0; i < solveInfo.solve.Length; ++i)
			{
				solveDir[i] = ((FLIPDIRECTION)Enum.Parse(typeof(FLIPDIRECTION), solveInfo.solve[i]));
			}
		}
		cellSizex = tileInfo.cellSizex;
		cellSizey = tileInfo.cellSizey;
		TileList = new List<ITile>();
		// One tile per cell, so tileInfo.pieces must hold at least cellSizex * cellSizey entries.
		for (int i = 0; i < cellSizex * cellSizey; i++)
		{
			CreateTile(i, tileInfo.pieces[i]);
		}

		// SetMagneticHost runs only after every tile exists, in a separate pass.
		for (int i = 0; i < TileList.Count; i++)
		{
			TileList[i].SetMagneticHost();
		}

		if (TileList.Count > 2)
		{
			Vector3 pos = TileList[0].gameObject.transform.parent.localPosition - TileList[1].gameObject.transform.parent.localPosition;
			tilehalfLength = Mathf.Abs(pos.magnitude);
			tilehalfLength *= 0.5f;
		}
		ballList = new List<Ball>();
		GameObject obj = null;
		Ball script;
		int x = 0;
		int y = 0;
		float z = 0;
		for (int i = 0; i < tileInfo.balls.Count; i++)
		{
			obj = (GameObject)GameObject.Instantiate(ballPrefab, new Vector3(0, 0, -5), Quaternion.identity);
			x = tileInfo.balls[i].x;
			y = tileInfo.balls[i].y;
			z = obj.transform.localPosition.z;

			script = obj.GetComponent<Ball>();
			script.SetPos(x, y);

			// The ball's id is its position in ballList, which CheckGameClear uses when it flips
			// tiles.
			script.SetData(i, (BALLTYPE)tileInfo.balls[i].type);

			ballList.Add(script);

			obj.transform.parent = tileParent.transform;
			obj.transform.localPosition = CalcPos(x, y, z, cellSizex, cellSizey);
			obj.transform.localScale = CalcScale(cellSizex, cellSizey);
		}


		if (inputQueue == null)
		{
			inputQueue = new Queue<FLIPDIRECTION>();
		}
		inputQueue.Clear();
		Debugger.Assert( !(TileList == null) );
		Debugger.Assert( !(ballList == null) );

		// Both callbacks are cleared for each new board, so listeners must subscribe again after
		// SetData.
		OnStartMove = null;
		OnFinishMove = null;
		enumeratorMoveball = StartCoroutine(coMoveBall());
		isClearAnimationing = false;
		isInit = true;
	}

	public void ResetBoardForHint()
	{
		for (int i = 0; i < ballList.Count; i++)
		{
			ballList[i].GetPathData.CopyByHintTile();
			ballList[i].ResetBallForHint();
		}
		ResetInputForHint();
		InputProcessStart = false;

		isGameClear = false;
	}

	/// <summary>
	/// Keeps only the leading run of inputs that matched the hint and drops the rest; flags
	/// true,true,false,true give remove 2 and removeCount 2. All true gives removeCount 0, and an
	/// empty list removes nothing.
	/// </summary>
	void ResetInputForHint()
	{
		int remove = 0;
		int removeCount = 0;
		for (int i = 0; i < InputList.Count; i++)
		{
			if (!InputList[i].isSameHint)
			{
				remove = i;
				break;
			}
			remove = InputList.Count;
		}
		removeCount = InputList.Count - remove;
		InputList.RemoveRange(remove, removeCount);
	}

	public void ChangeBallInfo(int x, int y, BALLTYPE type)
	{
		if (ballList == null)
		{
			ballList = new List<Ball>();
		}
		GameObject obj = (GameObject)GameObject.Instantiate(ballPrefab, new Vector3(0, 0, -5), Quaternion.identity);
		Ball script = obj.GetComponent<Ball>();
		script.SetPos(x, y);

		// The new ball's id is the current count, and it is parented to this object rather than
		// tileParent.
		script.SetData(ballList.Count, type);

		ballList.Add(script);

		obj.transform.parent = this.gameObject.transform;
		obj.transform.localPosition = CalcPos(x, y, obj.transform.localPosition.z, cellSizex, cellSizey);
		obj.transform.localScale = CalcScale(cellSizex, cellSizey);
	}

	private void _OnMouseDown(Vector3 mousePosition)
	{
		// During the clear animation a press only skips the animation.
		if (isClearAnimationing)
		{
			SkipClearAnimation();
			return;
		}

		if ( !isInit || isGameClear)
			return;

		if (inputQueue.Count >= 10)
		{
			return;
		}
		CheckBoard(mousePosition);

		// Direction records the world-space start point only when the press hit the board, which
		// is what lets _OnMouseDrag run.
		if (InputProcessStart)
		{
			Direction.Init(Scene.SceneCamera.ScreenToWorldPoint(mousePosition));
		}
	}

	private void _OnMouseDrag(Vector3 mousePosition)
	{
		if (!InputProcessStart)
			return;

		FLIPDIRECTION dir = Direction.CheckDirection(Scene.SceneCamera.ScreenToWorldPoint(mousePosition));
		if (dir != FLIPDIRECTION.NONE)
		{
			// Clearing the flag ends the gesture, so one drag queues at most one move. With hints
			// on, a wrong direction still ends the gesture without queueing anything.
			InputProcessStart = false;

			if (UseHint)
			{
				if (GetCurrentSolveDir() != dir)
				{
					return;
				}
			}
			
			inputQueue.Enqueue(dir);
			dir = FLIPDIRECTION.NONE;
		}
	}

	/// <summary>
	/// Waits until every ball has finished moving before it does anything, so queued directions
	/// never overlap.
	/// </summary>
	private IEnumerator coMoveBall()
	{
		bool isDone = false;
		while (!isDone)
		{
			while (CheckMoveBall())
			{
				yield return new WaitForEndOfFrame();
			}

			// A move was just made; the clear check runs only in GAME mode, and the loop and
			// coroutine end once it reports a clear.
			if (isCheckGameClear)
			{
				if (UseHint)
				{
					UseHint = false;
				}
				if (gameMode == GAMEMODE.GAME)
				{
					yield return StartCoroutine(CheckGameClear());
				}
				isCheckGameClear = false;
				isDone = isGameClear;
			}
			else if (inputQueue.Count > 0)
			{
				bool hasMoved = false;
				FLIPDIRECTION dir = inputQueue.Dequeue();

				if (OnStartMove != null)
				{
					OnStartMove();
				}

				// Computed before the new input is added, so CheckSameHint compares against the
				// step at the current InputList.Count.
				isHintPath = CheckSameHint(dir);
				
				for (int i = 0; i < ballList.Count; i++)
				{
					ballList[i].StartMoveBall(dir);

					if (ballList[i].haveMoved)
					{
						hasMoved = true;
					}
				}
				if (hasMoved)
				{
					InputList.Add(new InputInfo(dir, isHintPath));
				}
				// Set even when no ball moved, so the next pass still runs CheckGameClear and
				// OnFinishMove fires.
				isCheckGameClear = true;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	private bool isClearAnimationing;
	public bool IsClearAnimationing
	{
		get { return isClearAnimationing; }
	}
	IEnumerator CheckGameClear()
	{
		for (int i = 0; i < TileList.Count; i++)
		{
			// Any hole or block tile without a ball means no clear: OnFinishMove is raised and the
			// coroutine stops here.
			if (TileList[i].GetTileType == TILETYPE.HOLE || TileList[i].GetTileType == TILETYPE.BLOCK_LEFT_RIGHT || TileList[i].GetTileType == TILETYPE.BLOCK_UP_DOWN)
			{
				if (!TileList[i].OnBall)
				{
					isGameClear = false;
					if (OnFinishMove != null)
					{
						OnFinishMove();
					}
					yield break;
				}
			}
		}


		// When the board is solved in fewer moves than the stored solution, this logs the count
		// and the moves joined by colons; three moves give "d1:d2:d3".
		if (solveDir.Length > InputList.Count)
		{
			string solve = InputList[0].dir.ToString();
			if (InputList.Count >= 2)
			{
				for (int i = 1; i < InputList.Count; i++)
				{
					solve = string.Format("{0}:{1}", solve, InputList[i].dir.ToString());
				}
			}
			DWATTHelper.logEvent("SOLVE_MIN", InputList.Count.ToString(), solve);
		}
		isClearAnimationing = true;
		if (OnClearAnimation != null)
		{
			OnClearAnimation(isClearAnimationing);
		}



		// Each ball's last tile is flipped toward its final direction, and the rail made from its
		// path plays its flip before the balls roll.
		for (int i = 0; i < ballList.Count; i++)
		{
			ITile tile = ballList[i].GetPathData.GetLastTile();
			if (tile == null)
			{
				continue;
			}
			tile.SetFlip(i, ballList[i].GetLastDir);
			tile = ballList[i].GetPathData.MakeLastRail();
			tile.PlayFlip(true);
		}
		yield return new WaitForSeconds(0.3f);
		animationCompleteCount = 0;
		for (int i = 0; i < ballList.Count; i++)
		{
			BMSoundHelper.Play("rolling", true);
			ballList[i].PlayClearAnimation(CallbackPlayClearAnimation);
		}

		// Polls every 0.1 s until each ball's completion callback has fired or SkipClearAnimation
		// has forced the count.
		while (!CheckAnimation())
		{
			yield return new WaitForSeconds(0.1f);
		}

		BMSoundHelper.Stop("rolling");
		yield return new WaitForSeconds(0.1f);
		isClearAnimationing = false;
		if (OnClearAnimation != null)
		{
			OnClearAnimation(isClearAnimationing);
		}
		isGameClear = true;
	}
	int animationCompleteCount;
	private void CallbackPlayClearAnimation()
	{
		animationCompleteCount++;
	}
	private bool CheckAnimation()
	{
		if (animationCompleteCount >= ballList.Count)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Completes the HOTween tweens tagged "clear" and marks every ball finished, so the waiting
	/// loop in CheckGameClear ends on its next poll.
	/// </summary>
	void SkipClearAnimation()
	{
		HOTween.Complete("clear");
		animationCompleteCount = ballList.Count;
	}
	public bool CheckTileFliping()
	{
		for (int i = 0; i < TileList.Count; i++)
		{
			if (TileList[i].IsFliping)
			{
				return true;
			}
		}
		return false;
	}
	public bool CheckMoveBall()
	{
		for (int i = 0; i < ballList.Count; i++)
		{
			if ( !ballList[i].IsMovingFinish )
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns true if at least one ball has a neighbour tile it may enter: a hole, a block of the
	/// matching axis (up-down for horizontal neighbours, left-right for vertical ones), or a type
	/// from DIRECTION_LEFT up to but not including FLIP. Out-of-grid neighbours are skipped, and an
	/// empty ball list gives false.
	/// </summary>
	public bool CheckCanMoveBall()
	{
		bool[] flag = new bool[ballList.Count];
		for (int i = 0; i < flag.Length; i++)
		{
			flag[i] = true;
		}
		int index = 0;
		int x = 0;
		//오른쪽으로 갈떄 UP_DOWN, HOLE, HOST이외에 모두 false
		for (int i = 0; i < ballList.Count; i++)
		{
			x = ballList[i].GetX;
			x++;
			if (x < cellSizex)
			{
				index = x * cellSizey + ballList[i].GetY;
				if (TileList[index].GetTileType == TILETYPE.HOLE || TileList[index].GetTileType == TILETYPE.BLOCK_UP_DOWN
					|| (TILETYPE.DIRECTION_LEFT <= TileList[index].GetTileType && TileList[index].GetTileType < TILETYPE.FLIP))
				{
					continue;
				}
			}

			x = ballList[i].GetX;
			x--;
			if (x >= 0)
			{
				index = x * cellSizey + ballList[i].GetY;
				if (TileList[index].GetTileType == TILETYPE.HOLE || TileList[index].GetTileType == TILETYPE.BLOCK_UP_DOWN
					|| (TILETYPE.DIRECTION_LEFT <= TileList[index].GetTileType && TileList[index].GetTileType < TILETYPE.FLIP))
				{
					continue;
				}
			}

			x = ballList[i].GetY;
			x++;
			if (x < cellSizey)
			{
				index = ballList[i].GetX * cellSizey + x;
				if (TileList[index].GetTileType == TILETYPE.HOLE || TileList[index].GetTileType == TILETYPE.BLOCK_LEFT_RIGHT
					|| (TILETYPE.DIRECTION_LEFT <= TileList[index].GetTileType && TileList[index].GetTileType < TILETYPE.FLIP))
				{
					continue;
				}
			}

			x = ballList[i].GetY;
			x--;
			if (x >= 0)
			{
				index = ballList[i].GetX * cellSizey + x;
				if (TileList[index].GetTileType == TILETYPE.HOLE || TileList[index].GetTileType == TILETYPE.BLOCK_LEFT_RIGHT
					|| (TILETYPE.DIRECTION_LEFT <= TileList[index].GetTileType && TileList[index].GetTileType < TILETYPE.FLIP))
				{
					continue;
				}
			}
			flag[i] = false;
		}
		if (flag.Contains(true))
		{
			return true;
		}
		return false;
	}
	private RaycastHit hit;
	/// <summary>
	/// Sets InputProcessStart only when the ray's first hit is an object named "board"; a miss, or
	/// a hit on any other object, clears it.
	/// </summary>
	private void CheckBoard(Vector3 mousePosition)
	{
		Ray ray = Scene.SceneCamera.ScreenPointToRay(mousePosition);
		if (Physics.Raycast(ray, out hit))
		{
			if ( !(hit.collider.gameObject.name.Equals("board"))) 
			{
				InputProcessStart = false;
				return;
			}
			
			InputProcessStart = true;
		}
		else
		{
			InputProcessStart = false;
		}
	}
	/// <summary>
	/// Fits the longer side of the grid into 9 units centred on the parent, with row 0 at the top.
	/// For a 3x3 board the unit is 3, so cell (0,0) lands at (-3, 3) and cell (2,2) at (3, -3).
	/// </summary>
	public Vector3 CalcPos(float x, float y, float z, float sizex, float sizey)
	{
		float refSize = sizex >= sizey ? sizex : sizey;

		float unitx = 9.0f / refSize;
		float unity = 9.0f / refSize;

		float posx = (x - (sizex * 0.5f)) * unitx + unitx * 0.5f;
		float posy = ((sizey - y) - (sizey * 0.5f)) * unity - unity * 0.5f;
		return new Vector3(posx, posy, z);
	}
	/// <summary>
	/// Uses the same longer-side rule on a base of 4; a 3x3 board gives a scale of about 1.33 on x
	/// and y, with z left at 1.
	/// </summary>
	public Vector3 CalcScale(float sizex, float sizey)
	{
		float refSize = sizex >= sizey ? sizex : sizey;

		float unitx = 4.0f / refSize;
		float unity = 4.0f / refSize;

		Vector3 size = Vector3.one;
		size.x = size.x * unitx;
		size.y = size.y * unity;
		return size;
	}

	public FLIPDIRECTION GetCurrentSolveDir()
	{
		if (solveDir.Length > InputList.Count)
		{
			return solveDir[InputList.Count];
		}
		return FLIPDIRECTION.NONE;
	}

	/// <summary>
	/// True only when dir is the next solution step and the previous input was itself on the hint
	/// path, so one off-hint move makes every later move false.
	/// </summary>
	public bool CheckSameHint(FLIPDIRECTION dir)
	{
		if (solveDir.Length <= InputList.Count)
			return false;

		if (dir == solveDir[InputList.Count])
		{
			if (InputList.Count <= 0)
				return true;

			if (InputList[InputList.Count - 1].isSameHint)
				return true;
		}
		return false;
	}

	public struct InputInfo
	{
		public FLIPDIRECTION dir;
		public bool isSameHint;
		public InputInfo(FLIPDIRECTION dir, bool isSameHint)
		{
			this.dir = dir;
			this.isSameHint = isSameHint;
		}
	}

	public int GetQueueCount
	{
		get { return inputQueue.Count; }
	}
}
