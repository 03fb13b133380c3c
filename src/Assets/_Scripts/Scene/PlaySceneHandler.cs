/*
 * Runs one puzzle level. It loads the level into BoardManager, scales the board to fit the screen,
 * and starts a per-frame coroutine that either counts down time (ATYPE) or counts moves (BTYPE) to
 * set the star count. When BoardManager reports a clear, the coroutine saves the result, opens
 * ClearPopup and ends, and that popup's callback replays, advances or leaves. isPause stops
 * progress while popups are open, and the pause and shop popups also stop the coroutine, which
 * their close callbacks restart. InitGame reads levelInfo and isTutorial, so both must be set
 * before it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using PriveLio.Diagnostics;
using PriveLio;

public class PlaySceneHandler : MonoBehaviour, IHandlerBase, IGameScene
{
	private const float timebarpivot = 8.0f;
	/// <summary>
	/// Seconds allowed per board cell in the solution; CalcTotalTime multiplies it by the summed
	/// row or column lengths.
	/// </summary>
	private const float BALLPASSTIME = 0.12f;
	
	#region SerializeField
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject curtain;
	public BoxCollider[] buttonColliders;
	public GameObject A;
	#endregion
	
	#region private
	/// <summary>
	/// While true, coUpdate keeps looping each frame but neither advances the timer nor recounts
	/// moves.
	/// </summary>
	private bool isPause = false;
	/// <summary>
	/// Holds the last value returned by GameData.SaveClearData or SaveTutorialClearData; after the
	/// last level of a table it decides between ClearPackagePopup and going straight to
	/// PackageScene.
	/// </summary>
	private bool isFirstClear = true;
	/// <summary>
	/// Stops InitGame from reopening the tutorial popup on restart; it is reset when ClearPopup
	/// closes or the player goes back.
	/// </summary>
	private bool alreadyShowTutorialPopup = false;
	
	private Data.Level levelInfo;
	private bool isTutorial;
	
	public tk2dTextMesh time;
	public tk2dSprite infiniteTime;
	public tk2dSlicedSprite timebar;
	public tk2dSlicedSprite timebarbg;
	public GameObject[] starObj;
	public MeshRenderer[] star;
	public MeshRenderer[] starbar;
	public GameObject[] tutorialDisableObjs;
	
	public tk2dTextMesh txttitle;
	public tk2dTextMesh txtlevel;
	public tk2dTextMesh hinttitle;
	public tk2dUIToggleButton soundToggle;
	
	public HintInfo hintImage;
	public VideoState videoState;
	public GameObject videoPlusOne;
	
	public GameObject pathCompleteObj;
	#endregion
	
	#region atype
	private float timebarLength;
	/// <summary>
	/// totalTime is the three-star allowance, standardTime is the length of the current phase
	/// (totalTime, then 2x, then 4x), and currentTime counts down within that phase.
	/// </summary>
	private float totalTime;
    private float currentTime;
    private float standardTime;
	/// <summary>
	/// Total elapsed play time across all phases; it is used as the ATYPE clear time.
	/// </summary>
	private float stackTime;
	
    private int hintCount;
    /// <summary>
    /// Starts at 3; UpdateTimer lowers it as phases run out, and UpdateMoved recomputes it from the
    /// move count.
    /// </summary>
    private int starCount = 3;
	
	private Coroutine enumeratorUpdate;
	#endregion
	
	#region resize
	public Transform topUIPos;
	public Transform bottomUIPos;
	public Transform restartBtn;
	public Transform hintBtn;
	#endregion
	
	#region btype
	public GameObject B;
	public tk2dTextMesh txtTarget_B;
	public tk2dTextMesh txtMove_B;
	public tk2dTextMesh txtBest_B;
	
	/// <summary>
	/// The solution's move count, which a BTYPE run is measured against.
	/// </summary>
	private int bestMoveCount;
	#endregion
	
	/// <summary>
	/// Looping button bounce. Before starting a new one or restarting, code sets loops to 0 and
	/// completes it.
	/// </summary>
	private Sequence sq;
	
	/// <summary>
	/// Tutorial level ids that open TutorialPopup; the popup receives the id's position in this
	/// array, e.g. id 4 passes 2.
	/// </summary>
	private int[] tutorialIndex = new int[]{1, 3, 4, 6, 8};
	/// <summary>
	/// Keys are global level indexes (20 per package, zero-based) and values are TutorialPopup
	/// pages, e.g. package 2 level 1 is index 20 and shows page 3.
	/// </summary>
	private Dictionary<int, int> tutorialIndexforGame = new Dictionary<int, int>()
	{
		{2, 1},
		{20, 3},
		{40, 2},
		{60, 4},
		{80, 6},
		{100, 5},
		{220, 7}
	};
	
	/// <summary>
	/// Scales the tile parent uniformly by the smaller of the height and width ratios, so that the
	/// board plus one extra tile length each way fits between the top and bottom UI anchors.
	/// </summary>
	void SetBoardRatio()
	{
		// Reset to one first so that repeated calls don't multiply earlier scaling.
		BoardManager.Instance.tileParent.transform.localScale = Vector3.one;
		
		float topUIBounds = 0.3f;
		
		tk2dCamera tk2dcam = cam.GetComponent<tk2dCamera>();
			
		// Usable height excludes the top anchor's offset plus a 0.3 margin, and the bottom
		// anchor's offset.
		float screenHeight = tk2dcam.ScreenExtents.bottom - tk2dcam.ScreenExtents.top - (Mathf.Abs(topUIPos.localPosition.y) + topUIBounds) - Mathf.Abs(bottomUIPos.localPosition.y);
		float screenWidth = tk2dcam.ScreenExtents.right - tk2dcam.ScreenExtents.left;
		
		float tileLength = BoardManager.Instance.tilehalfLength * 2.0f;
		
		float boardWidth = (BoardManager.Instance.cellSizex + 1) * tileLength;
		float boardHeight = (BoardManager.Instance.cellSizey + 1) * tileLength;
		
		float heightRatio = screenHeight / boardHeight;
		float widthRatio = screenWidth / boardWidth;
		
		float boardRatio = 1.1f;
		// The smaller ratio wins. Example: height ratio 10/10 = 1 and width ratio 6/12 = 0.5, so
		// the board scales by 0.5.
		boardRatio = heightRatio > widthRatio ? widthRatio : heightRatio;
		
		BoardManager.Instance.tileParent.transform.localScale *= boardRatio;
	}

	/// <summary>
	/// Resets the HUD and board for levelInfo. isInit false resets the board for a hint instead of
	/// loading it, and useHint true keeps the current ATYPE timer.
	/// </summary>
	void InitGame(bool isInit = true, bool useHint = false)
	{
		Debugger.Assert(hintImage != null);
		Debugger.Assert(hinttitle != null);
		Debugger.Assert(txttitle != null);
		Debugger.Assert(txtlevel != null);
		Debugger.Assert(star != null);
		Debugger.Assert(starbar != null);
		Debugger.Assert(starObj != null);
		Debugger.Assert(BoardManager.Instance != null);
		
		// Stop any running loop so that only the coroutine started at the end of this method runs.
		if(enumeratorUpdate != null)
		{
			StopCoroutine(enumeratorUpdate);
			enumeratorUpdate = null;
		}
		
		soundToggle.IsOn = BMSoundHelper.EnableSFX;
		
		isFirstClear = true;
		
		isPause = false;
		
		hintCount = Wallet.GetItemCount("hint");
		hinttitle.text = string.Format("Hint({0})", hintCount);
		
		pathCompleteObj.SetActive(false);
		
		//init BoardManager
		if (isInit)
		BoardManager.Instance.SetData(levelInfo.stageinfo, levelInfo.stagesolve, GAMEMODE.GAME);
		else
		BoardManager.Instance.ResetBoardForHint();
		// Board callbacks: a move start clears the hint arrow, a move end checks for a dead end,
		// and the clear animation toggles the buttons.
		BoardManager.Instance.OnStartMove = CheckHint;
		BoardManager.Instance.OnFinishMove = CheckCanMove;
		BoardManager.Instance.OnClearAnimation = ControlButton;
		
		hintImage.SetImage(FLIPDIRECTION.NONE);
		
		SetBoardRatio();
		
		txtlevel.text = string.Format("{0}", levelInfo.displayName);
		
		if (sq != null)
		{
			sq.loops = 0;
			HOTween.Complete(sq);
		}
		
		if(isTutorial)
		{
			// Tutorial tables are indexed by packid directly; package tables use packid - 1.
			txttitle.text = string.Format("{0}", DataContainer<Data.Root>.Data.TutorialTables[levelInfo.packid].displayName);
			
			for(int i = 0; i < tutorialDisableObjs.Length; ++i)
			tutorialDisableObjs[i].SetActive(false);
			
			if(tutorialIndex.Contains(levelInfo.id) && !alreadyShowTutorialPopup)
			{
				Scene.ShowPopup("TutorialPopup", Array.IndexOf(tutorialIndex, levelInfo.id), CallBackCloseTutorialPopup);
				alreadyShowTutorialPopup = true;
				isPause = true;
			}
		}
		else
		{
			txttitle.text = string.Format("{0}", DataContainer<Data.Root>.Data.PackageTables[levelInfo.packid - 1].displayName);
			
			for(int i = 0; i < tutorialDisableObjs.Length; ++i)
			tutorialDisableObjs[i].SetActive(true);
			
			// Star bars are shown and the previously earned stars are lit from saved data.
			for (int i = 0; i < star.Length; ++i)
			{
				star[i].enabled = false;
				starbar[i].enabled = true;
			}	
		
			// Global index is 20 levels per package, zero-based; e.g. package 3 level 5 gives 44.
			int index = 20 * (levelInfo.packid - 1) + (levelInfo.id - 1);
			int count = GameData.GetStarCount(index);
			for (int i = 0; i < count; ++i)
			star[i].enabled = true;
			
	        starCount = 3;
			// TUTORIAL_KEY defaults to 1, so the popup shows unless that preference holds some
			// other value.
			if (tutorialIndexforGame.ContainsKey(index) && !alreadyShowTutorialPopup
			&& PlayerPrefs.GetInt("TUTORIAL_KEY", 1) == 1)
			{
				Scene.ShowPopup("TutorialPopup", tutorialIndexforGame[index], CallBackCloseTutorialPopup);
				alreadyShowTutorialPopup = true;
		 	 	isPause = true;
			}
		}
		
		if (GameData.GameType == GAMETYPE.ATYPE)
		{
			A.SetActive(true);
			B.SetActive(false);
			
			if (!isTutorial && !useHint)
			{
	        	// All three times start at the computed allowance, so the first phase is exactly
	        	// totalTime.
	        	standardTime = totalTime = currentTime = CalcTotalTime();
				stackTime = 0.0f;
			
		        timebarLength = timebarbg.dimensions.x;
		        timebar.dimensions = new Vector2(timebarLength, timebar.dimensions.y);
				timebar.color = new Color(0, 255, 0);
				
	            infiniteTime.gameObject.SetActive(false);
	            time.gameObject.SetActive(true);
			}
		}
		else	// GameData.GameType == GAMETYPE.BTYPE
		{
			A.SetActive(false);
			B.SetActive(true);
			
			if (!isTutorial)
			{
				// The solution length is both the move target and the three-star limit for
				// UpdateMoved.
				bestMoveCount = BoardManager.Instance.GetSolveDir.Length;
				txtTarget_B.text = string.Format("{0}", BoardManager.Instance.GetSolveDir.Length);
				int index = 20 * (levelInfo.packid - 1) + (levelInfo.id - 1);
				int best = (int)GameData.GetClearTime(index);
				// A stored value of 999 or more is shown as 0.
				if (best >= 999) best = 0;
				txtBest_B.text = string.Format("{0}", best);
				txtMove_B.text = string.Format("{0}", BoardManager.Instance.GetInputList.Count);
			}
		}
		
        enumeratorUpdate = StartCoroutine(coUpdate());
	}
	
	/// <summary>
	/// Vertical solution moves count cellSizey cells and horizontal ones count cellSizex; solutions
	/// under five moves are padded with the larger side. Example: cellSizex 3, cellSizey 4,
	/// solution UP, LEFT: len = 4 + 3 + 3×4 = 19, and 0.12 × 19 + 5 × 1 = 7.28 s.
	/// </summary>
	float CalcTotalTime()
	{
		float total = 0.0f;
		
		int len = 0;
		int solveLength = BoardManager.Instance.GetSolveDir.Length;
		
		for(int i = 0; i < solveLength; ++i)
		{
			if (BoardManager.Instance.GetSolveDir[i] == FLIPDIRECTION.DOWN
			|| BoardManager.Instance.GetSolveDir[i] == FLIPDIRECTION.UP)
			{
				len += BoardManager.Instance.cellSizey;
			}
			else if (BoardManager.Instance.GetSolveDir[i] == FLIPDIRECTION.LEFT
			|| BoardManager.Instance.GetSolveDir[i] == FLIPDIRECTION.RIGHT)
			{
				len += BoardManager.Instance.cellSizex;
			}
		}
		
		int max = BoardManager.Instance.cellSizey < BoardManager.Instance.cellSizex
				? BoardManager.Instance.cellSizex : BoardManager.Instance.cellSizey;
		// Padding and the one-second-per-move term both treat short solutions as five moves long.
		if (solveLength < 5)
			len += (5 - solveLength) * max;
		
		total = BALLPASSTIME * len;
		
		solveLength = solveLength >= 5 ? solveLength : 5;
		total += solveLength * 1f;
		
		return total;
	}
	
	/// <summary>
	/// Counts down the ATYPE bar. When a phase runs out, a star is lost and a longer phase starts;
	/// at one star the countdown stops and only stackTime grows.
	/// </summary>
	void UpdateTimer(float delta)
	{
	    if (BoardManager.Instance.IsGameClear)
	    	return;
	    	
	   	// Example with totalTime 7.28: after about 7.28 s starCount becomes 2 and a 14.56 s phase
	   	// starts; when that runs out it becomes 1 and the phase is set to 29.12 s, but the
	   	// countdown no longer runs.
	   	if (currentTime < 0.5f)
		{
			currentTime = 0.0f;
			starCount--;
			timebar.color = new Color(0.0f, 255.0f, 0.0f);
			if (starCount == 3)
			{
				currentTime = standardTime = totalTime;
			}
			else if (starCount == 2)
			{
				currentTime = standardTime = totalTime * 2;
				starbar[2].enabled = false;
				star[2].enabled = false;
				timebar.dimensions = new Vector2(timebarLength, timebar.dimensions.y);
			}
			else if (starCount == 1)
			{
				currentTime = standardTime = totalTime * 4;
				starbar[1].enabled = false;
				star[1].enabled = false;
                infiniteTime.gameObject.SetActive(true);
                time.gameObject.SetActive(false);
				timebar.dimensions = new Vector2(timebarLength, timebar.dimensions.y);
			}
		}
		// Added before the one-star return, so elapsed time keeps counting after the countdown
		// stops.
		stackTime += delta;
        if (starCount == 1)
            return;
		currentTime -= delta;
		// Bar width is the remaining fraction of the current phase times the full width, with a
		// floor of 15.
		float length = currentTime * timebarLength / standardTime;
		if (length <= 15.0f)
		{
			length = 15.0f;
		}
		timebar.dimensions = new Vector2(length, timebar.dimensions.y);
		// The bar changes color when 70% and then 30% of the phase remains.
		if (currentTime <= standardTime * 0.3f)
		{
			timebar.color = new Color(255.0f, 0.0f, 0.0f);
		}
		else if (currentTime <= standardTime * 0.7f)
		{
			timebar.color = new Color(255.0f, 255.0f, 255.0f);
		}
		time.text = string.Format("{0}s", (int)currentTime);
		
	}
	
	/// <summary>
	/// Stars from moves made so far: up to the solution length gives 3, up to 1.5 times it
	/// (truncated) gives 2, more gives 1. Example: solution 6, limit 9; 7 moves give 2 stars, 10
	/// give 1.
	/// </summary>
	void UpdateMoved()
	{
		int bestscore = (int)(bestMoveCount * 1.5f);
		if (bestMoveCount >= BoardManager.Instance.GetInputList.Count)
		{
			starCount = 3;
		}
		else if (bestscore >= BoardManager.Instance.GetInputList.Count)
		{
			starCount = 2;
		}
		else
		{
			starCount = 1;
		}
		
		txtMove_B.text = string.Format("{0}", BoardManager.Instance.GetInputList.Count);
	}

    /// <summary>
    /// param must be an object[] holding a Data.Level and the isTutorial bool, in that order.
    /// </summary>
    public void OnEnterScene(object param)
    {
		if(levelInfo != null)
			levelInfo = null;
					
    	Debugger.Assert(param != null);
    	
    	object[] objList = param as object[];
    	
    	levelInfo = (Data.Level) objList[0];
    	isTutorial = (bool) objList[1];
    	
    	InitGame();
    	
    	// The stage name is the title's first word, an underscore, then the second word if
    	// present, the level display name and the game type; words after the second are dropped.
    	// E.g. "Pack One", level "5", ATYPE gives "Pack_One5ATYPE".
    	string[] textSnippet = txttitle.text.Split(' ');
    	string title = textSnippet[0];
    	string strstage = string.Empty;
    	if (textSnippet.Length > 1)
    		strstage = string.Format("{0}{1}{2}", textSnippet[1], levelInfo.displayName, GameData.GameType.ToString());
    	else
    		strstage = string.Format("{0}{1}", levelInfo.displayName, GameData.GameType.ToString());
    	
    	string stagename = string.Format("{0}_{1}", title, strstage);
    	
    	DWATTHelper.startStageEvent(stagename);
    }

    public void OnLeaveScene()
    {
    	if(enumeratorUpdate != null)
		{
			StopCoroutine(enumeratorUpdate);
			enumeratorUpdate = null;
		}
    }

    public void DoDataExchange()
    {

    }
    
	/// <summary>
	/// A move that starts while a hint is active clears the hint arrow.
	/// </summary>
	void CheckHint()
	{
		if (BoardManager.Instance.UseHint)
		hintImage.SetImage(FLIPDIRECTION.NONE);
	}
	
	/// <summary>
	/// After a move, if no ball can move, bounces either the hint or the restart button in a loop
	/// until sq is completed.
	/// </summary>
	void CheckCanMove()
	{
		if (!BoardManager.Instance.CheckCanMoveBall())
		{
			if (sq != null)
			{
				sq.loops = 0;
				HOTween.Complete(sq);
			}
			
			// The integer Range excludes the upper bound, so this is 0 or 1.
			int random = UnityEngine.Random.Range(0, 2);
			Transform toAnimObj = random > 0 ? hintBtn : restartBtn;
			// The start position is captured once so that every step returns to it.
			Vector3 temp = toAnimObj.localPosition;
							
			///// create Sequence /////
			sq = new Sequence(
							new SequenceParms().Id("btn")
												.Loops(-1, LoopType.Restart)
							);
			sq.Append(HOTween.To(toAnimObj, 0.3f, new TweenParms().Prop("localPosition", new Vector3(temp.x, temp.y + 1.5f, temp.z)).Ease(EaseType.EaseOutQuad)));
			sq.Append(HOTween.To(toAnimObj, 0.3f, new TweenParms().Prop("localPosition", temp).Ease(EaseType.EaseInQuad)));
			sq.Append(HOTween.To(toAnimObj, 0.3f, new TweenParms().Prop("localPosition", new Vector3(temp.x, temp.y + 1.2f, temp.z)).Ease(EaseType.EaseOutQuad)));
			sq.Append(HOTween.To(toAnimObj, 0.3f, new TweenParms().Prop("localPosition", temp).Ease(EaseType.EaseInQuad)));
			sq.Append(HOTween.To(toAnimObj, 0.3f, new TweenParms().Prop("localPosition", new Vector3(temp.x, temp.y + 0.7f, temp.z)).Ease(EaseType.EaseOutQuad)));
			sq.Append(HOTween.To(toAnimObj, 0.7f, new TweenParms().Prop("localPosition", temp).Ease(EaseType.EaseOutBounce)));
			// Each cycle is three bounces of falling height, then a one-second pause, repeated
			// without end.
			sq.AppendInterval(1f);
			sq.Play();
		}
	}
	/// <summary>
	/// Button colliders are disabled while the clear animation is on.
	/// </summary>
	void ControlButton(bool isOn)
	{
		for(int i = 0; i < buttonColliders.Length; ++i)
		buttonColliders[i].enabled = !isOn;
	}

    /// <summary>
    /// Polls once per frame. A clear is handled once and then the loop ends; otherwise it advances
    /// the timer or move count unless paused or animating.
    /// </summary>
    IEnumerator coUpdate()
    {
    	var isDone = false;
    	while (!isDone)
    	{
			if (BoardManager.Instance.IsGameClear)
			{
				// A clear is never recorded with fewer than one star.
				if (starCount <= 0)
				starCount = 1;
				
				if (!isTutorial)
				{
					int index = 20 * (levelInfo.packid - 1) + (levelInfo.id - 1);
					// Every tenth level id is special; it grants one hint when SaveClearData
					// returns true.
					int special = levelInfo.id % 10 == 0 ? 1 : 0;
					string data = string.Empty;
					float bestTime = 0.0f;
					
					if (GameData.GameType == GAMETYPE.ATYPE)
					{
						// The stored best is the smaller of the saved value and this run's time
						// (ATYPE) or move count (BTYPE).
						bestTime = GameData.GetClearTime(index) < stackTime ? GameData.GetClearTime(index) : stackTime;
						// ClearPopup data has six slash-separated fields: stars, this run's time
						// or moves, best, special flag, a mode tag, and solution length.
						data = string.Format("{0}/{1}/{2}/{3}/{4}/{5}", starCount, (int)stackTime, (int)bestTime, special,
												"no", BoardManager.Instance.GetSolveDir.Length);
					}
					else if (GameData.GameType == GAMETYPE.BTYPE)
					{
						bestTime = GameData.GetClearTime(index) < BoardManager.Instance.GetInputList.Count ?
							GameData.GetClearTime(index) : BoardManager.Instance.GetInputList.Count;
						data = string.Format("{0}/{1}/{2}/{3}/{4}/{5}", starCount, BoardManager.Instance.GetInputList.Count, 
												(int)bestTime, special, "no", BoardManager.Instance.GetSolveDir.Length);
					}
					
					Scene.ShowPopup("ClearPopup", data, CallBackCloseClearPopup);
	                isPause = true;
					
					isFirstClear = GameData.SaveClearData(index, starCount, (int)bestTime);
					if (special == 1 && isFirstClear)
					{
		 	 	 		Wallet.Gain("hint", 1);
						Wallet.Save();
					}
				}
				else
				{
					// Tutorial clears use 20 × packid + (id - 1) and always save 3 stars with
					// value 0.
					int index = 20 * levelInfo.packid + (levelInfo.id - 1);
					string data = string.Format("{0}/{1}/{2}/{3}/{4}/{5}", 3, 0, 0, 0, "tutorial", 0);
					Scene.ShowPopup("ClearPopup", data, CallBackCloseClearPopup);
					isPause = true;
					
					isFirstClear = GameData.SaveTutorialClearData(index, 3, 0);
				}
				DWATTHelper.endStageEvent(true, starCount);
				pathCompleteObj.SetActive(false);
				isDone = true;
			}
			else if (!isPause)
			{
				// Progress is blocked during the clear animation, which shows pathCompleteObj
				// instead.
				if (GameData.GameType == GAMETYPE.ATYPE && !BoardManager.Instance.IsClearAnimationing)
	    		{
	    			UpdateTimer(Time.deltaTime);
	    		}
				else if (GameData.GameType == GAMETYPE.BTYPE && !BoardManager.Instance.IsClearAnimationing)
				{
					UpdateMoved();
				}
				else if (BoardManager.Instance.IsClearAnimationing)
				{
					pathCompleteObj.SetActive(true);
				}
			}
	        
	        yield return new WaitForEndOfFrame();
    	}
    }
    
	/// <summary>
	/// Handles the ClearPopup result: "replay" restarts this level, "nextplay" loads the next level
	/// in the same table, and "level" returns to LevelScene.
	/// </summary>
	void CallBackCloseClearPopup(object param)
	{
		if (param == null) return;
		alreadyShowTutorialPopup = false;
		isPause = false;
		
		string result = (string) param;
		if (result.Equals("replay"))
		{
			InitGame();
			
			string[] textSnippet = txttitle.text.Split(' ');
	    	string title = textSnippet[0];
	    	string strstage = string.Empty;
	    	if (textSnippet.Length > 1)
	    		strstage = string.Format("{0}{1}{2}", textSnippet[1], levelInfo.displayName, GameData.GameType.ToString());
	    	else
	    		strstage = string.Format("{0}{1}", levelInfo.displayName, GameData.GameType.ToString());
	    	
	    	string stagename = string.Format("{0}_{1}", title, strstage);
	    	
	    	DWATTHelper.startStageEvent(stagename);
		}
		else if (result.Equals("nextplay"))
		{
			// Ids are one-based, so id - 1 + 1 is the zero-based slot after this level; e.g. id 20
			// gives 20, which is past a 20-level table.
			int index = levelInfo.id - 1;
			index++;
			
			if(isTutorial)
			{
				if(index >= DataContainer<Data.Root>.Data.TutorialTables[levelInfo.packid].infos.Length)
				{
					if(isFirstClear)
					{
		            	Scene.ShowPopup("ClearPackagePopup", DataContainer<Data.Root>.Data.TutorialTables[levelInfo.packid].displayName, CallBackCloseClearPackagePopup);
						isPause = true;
					}
					else
					{
		            	Scene.ChangeTo("PackageScene", false);
					}
				}
				else
				{
					levelInfo = DataContainer<Data.Root>.Data.TutorialTables[levelInfo.packid].infos[index];
					InitGame();
					
					string[] textSnippet = txttitle.text.Split(' ');
			    	string title = textSnippet[0];
			    	string strstage = string.Empty;
			    	if (textSnippet.Length > 1)
			    		strstage = string.Format("{0}{1}{2}", textSnippet[1], levelInfo.displayName, GameData.GameType.ToString());
			    	else
			    		strstage = string.Format("{0}{1}", levelInfo.displayName, GameData.GameType.ToString());
			    	
			    	string stagename = string.Format("{0}_{1}", title, strstage);
			    	
					DWATTHelper.startStageEvent(stagename);
				}
			}
			else
			{
				if(index >= DataContainer<Data.Root>.Data.PackageTables[levelInfo.packid - 1].infos.Length)
				{
					if(isFirstClear)
					{
		            	Scene.ShowPopup("ClearPackagePopup", DataContainer<Data.Root>.Data.PackageTables[levelInfo.packid - 1].displayName, CallBackCloseClearPackagePopup);
						isPause = true;
					}
					else
					{
		            	Scene.ChangeTo("PackageScene", false);
					}
				}
				else
				{
					levelInfo = DataContainer<Data.Root>.Data.PackageTables[levelInfo.packid - 1].infos[index];
					InitGame();
					
					string[] textSnippet = txttitle.text.Split(' ');
			    	string title = textSnippet[0];
			    	string strstage = string.Empty;
			    	if (textSnippet.Length > 1)
			    		strstage = string.Format("{0}{1}{2}", textSnippet[1], levelInfo.displayName, GameData.GameType.ToString());
			    	else
			    		strstage = string.Format("{0}{1}", levelInfo.displayName, GameData.GameType.ToString());
			    	
			    	string stagename = string.Format("{0}_{1}", title, strstage);
			    	
					DWATTHelper.startStageEvent(stagename);
				}
			}
		}
		else if (result.Equals("level"))
		{
			string param2 = string.Empty;
			// LevelScene receives "tutorial" or the zero-based package index as a string.
			if(isTutorial)
				param2 = "tutorial";
			else
				param2 = string.Format("{0}", levelInfo.packid - 1);
	        Scene.ChangeTo("LevelScene", param2);
		}
	}
	
	/// <summary>
	/// Opening the shop stopped the coroutine, so closing it reloads the hint count from Wallet and
	/// restarts the loop.
	/// </summary>
	void CallBackCloseShopPopup(object param)
	{
		if (param == null) return;
		
		string result = (string) param;
		if (result.Equals("close"))
		{
			hintCount = Wallet.GetItemCount("hint");
	        hinttitle.text = string.Format("Hint({0})", hintCount);
			
			isPause = false;
			enumeratorUpdate = StartCoroutine(coUpdate());
		}
	}
	
	/// <summary>
	/// Pause and escape stop the coroutine, so "close" restarts it.
	/// </summary>
	void CallBackClosePausedPopup(object param)
	{
		if (param == null) return;
		
		string result = (string) param;
		if (result.Equals("close"))
		{
			isPause = false;
			enumeratorUpdate = StartCoroutine(coUpdate());
		}
	}
	
	/// <summary>
	/// In tutorial levels, closing the popup turns on the hint and shows the current solution
	/// direction.
	/// </summary>
	void CallBackCloseTutorialPopup(object param)
	{
		if (param == null) return;
		
		string result = (string) param;
		if (result.Equals("close"))
		{
			if(isTutorial)
			{
				BoardManager.Instance.UseHint = true;
				hintImage.SetImage(BoardManager.Instance.GetCurrentSolveDir());
			}
			
			isPause = false;
		}
	}
	
	/// <summary>
	/// "next" goes to PackageScene; "nextplay" starts the first level of the first package as a
	/// non-tutorial level.
	/// </summary>
	void CallBackCloseClearPackagePopup(object param)
	{
		if (param == null) return;
		
		string result = (string) param;		
		if (result.Equals("next"))
		{
			isPause = false;
			Scene.ChangeTo("PackageScene", isTutorial);
		}
		else if (result.Equals("nextplay"))
		{
			levelInfo = DataContainer<Data.Root>.Data.PackageTables[0].infos[0];
			isTutorial = false;
			InitGame();
			
			string[] textSnippet = txttitle.text.Split(' ');
	    	string title = textSnippet[0];
	    	string strstage = string.Empty;
	    	if (textSnippet.Length > 1)
	    		strstage = string.Format("{0}{1}{2}", textSnippet[1], levelInfo.displayName, GameData.GameType.ToString());
	    	else
	    		strstage = string.Format("{0}{1}", levelInfo.displayName, GameData.GameType.ToString());
	    	
	    	string stagename = string.Format("{0}_{1}", title, strstage);
	    	
			DWATTHelper.startStageEvent(stagename);
		}
	}

    /// <summary>
    /// Clicks are ignored once cleared or during the clear animation; any other click first clears
    /// InputProcessStart.
    /// </summary>
    private void OnClick(tk2dUIItem item)
    {
    	if(BoardManager.Instance.IsGameClear)
    		return;
    	
   		if (BoardManager.Instance.IsClearAnimationing)
			return;
		
		BoardManager.Instance.InputProcessStart = false;
		
        var name = item.gameObject.name;
        if (name.Equals("backBtn"))
        {
        	DWATTHelper.endStageEvent(false, 0);
        	
        	string param = string.Empty;
	        if(isTutorial)
	        	param = "tutorial";
	        else
					param = string.Format("{0}", levelInfo.packid - 1);
			alreadyShowTutorialPopup = false;
            Scene.ChangeTo("LevelScene", param);
        }
        else if (name.Equals("restartBtn"))
        {
			// Restart and hint are refused while tiles flip or a ball moves.
			if (BoardManager.Instance.CheckTileFliping())
			return;
			
			if (BoardManager.Instance.CheckMoveBall())
			return;
			
			if (sq != null)
			{
				sq.loops = 0;
				HOTween.Complete(sq);
			}
			
			InitGame();
			
			DWATTHelper.endStageEvent(false, 0);
			
			string[] textSnippet = txttitle.text.Split(' ');
	    	string title = textSnippet[0];
	    	string strstage = string.Empty;
	    	if (textSnippet.Length > 1)
	    		strstage = string.Format("{0}{1}{2}", textSnippet[1], levelInfo.displayName, GameData.GameType.ToString());
	    	else
	    		strstage = string.Format("{0}{1}", levelInfo.displayName, GameData.GameType.ToString());
	    	
	    	string stagename = string.Format("{0}_{1}", title, strstage);
	    	
			DWATTHelper.startStageEvent(stagename);
        }
        else if (name.Equals("hintBtn"))	// hint
        {
			if (BoardManager.Instance.UseHint)
			return;
			
			if (BoardManager.Instance.CheckTileFliping())
			return;
			
			if (BoardManager.Instance.CheckMoveBall())
			return;
        	
        	// With no hints left, the loop stops and ShopPopup opens; its callback restarts the
        	// loop.
        	if (hintCount <= 0)
        	{
        		if(enumeratorUpdate != null)
				{
					StopCoroutine(enumeratorUpdate);
					enumeratorUpdate = null;
				}
        		Scene.ShowPopup("ShopPopup", null, CallBackCloseShopPopup);
				isPause = true;
				return;
			}
			else
			{
				// A hint is spent only if Wallet.Use succeeds; the board is then reset for the
				// hint and the current solution direction is shown.
				if (Wallet.Use("hint", 1))
				{
					if (sq != null)
					{
						sq.loops = 0;
						HOTween.Complete(sq);
					}
					
					hintCount--;
					BoardManager.Instance.ResetBoardForHint();
			        BoardManager.Instance.UseHint = true;
			        hinttitle.text = string.Format("Hint({0})", hintCount);
					hintImage.SetImage(BoardManager.Instance.GetCurrentSolveDir());
					
					string value = string.Format("{0}_{1}", txttitle.text, levelInfo.displayName);
					DWATTHelper.logEvent("USE_HINT", value, "1");
				}	
			}
        }
       	else if (name.Equals("btnPause"))
		{
			Scene.ShowPopup("PausedPopup", null, CallBackClosePausedPopup);
			isPause = true;
			if(enumeratorUpdate != null)
			{
				StopCoroutine(enumeratorUpdate);
				enumeratorUpdate = null;
			}
		}
		
		// Skipped when a guard above returns early.
		BMSoundHelper.Play("btn_click", false, 1f);
    }

    /// <summary>
    /// Sets both SFX and BGM from the toggle; returns early if SFX already matches it.
    /// </summary>
    void OnClickSound()
    {
    	if (BoardManager.Instance.IsGameClear)
    		return;
    	
    	BoardManager.Instance.InputProcessStart = false;
    	
    	if (BMSoundHelper.EnableSFX == soundToggle.IsOn)
    		return;
    	
    	BMSoundHelper.EnableSFX = soundToggle.IsOn;
    	BMSoundHelper.EnableBGM = soundToggle.IsOn;
    	
    	BMSoundHelper.Play("btn_click", false, 1f);
    }
    
    /// <summary>
    /// Same effect as the pause button: the popup opens, progress pauses and the coroutine stops
    /// until the popup closes.
    /// </summary>
    private void OnEscape()
	{
		Scene.ShowPopup("PausedPopup", null, CallBackClosePausedPopup);
		isPause = true;
		if(enumeratorUpdate != null)
		{
			StopCoroutine(enumeratorUpdate);
			enumeratorUpdate = null;
		}
	}
}
