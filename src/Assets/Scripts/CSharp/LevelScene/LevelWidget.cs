/*
 * A level-select button that decides whether its level is locked, next to play or already cleared,
 * and shows the matching lock, unlock and star visuals with a two-digit title. It decides by
 * comparing the level's global index with the stored clear count, read from tutorial or normal
 * progress. Awake must run before Init, because SetlevelIdxA uses the button components that Awake
 * caches. Init clears the stars, then stores the package and tutorial flag before calling
 * SetlevelIdxA, since both the index calculation and the branch choice read them.
 */
using UnityEngine;

using PriveLio;
using PriveLio.Diagnostics;

public class LevelWidget : MonoBehaviour, IHandlerBase, IWidget {
    private const string DONT_PRESS_IMAGE = "btn_level01";
    private const string SPECIAL_DONT_PRESS_IMAGE = "btn_special";

	public enum LEVELKIND{ NORMAL=0, SPECIAL };

	//셀렉트A 추가
	public GameObject A;
	public Transform titlePos;
	public tk2dSprite bg;
	public tk2dTextMesh unlockTitle;
	public MeshRenderer[] stars;
	public GameObject lockObj;
	public GameObject unlockObj;
	public GameObject starObj;
	public GameObject starblankObj;

    private bool isLock = true;
	private bool isTutorial = false;
    private int packageIdx;
    private LEVELKIND kind;
    private int levelidx;

	private ButtonAnimation buttonAnimation;
	private tk2dUIUpDownButton updownButton;
	private tk2dUIItem item;

    public bool IsLock { get { return isLock; } }
    public bool IsTutorial { get { return isTutorial; } }
	public int levelIdx { get { return levelidx; } }

	//A 타입추가
	public void SetlevelIdxA(int lvIndex) 
	{
		A.SetActive(true);

		levelidx = lvIndex;
		// The global index counts 20 levels per package: package 2, level 3 gives 43.
		var levelGlobalIdx = 20 * packageIdx + levelidx;
		
		int clearCount = 0;
		int starCount = 0;
		if(isTutorial)
		{
			starObj.SetActive(false);
			starblankObj.SetActive(false);
			clearCount = GameData.GetTutorialClearCount();
			starCount = GameData.GetTutorialStarCount(levelGlobalIdx);
		}
		else
		{
			starObj.SetActive(true);
			starblankObj.SetActive(true);
			clearCount = GameData.GetClearCount ();
			starCount = GameData.GetStarCount(levelGlobalIdx);
		}
		//unlock
		if( levelGlobalIdx == clearCount ) {
			isLock = false;
			for(int i=0;i<stars.Length; ++i) {
				stars[i].enabled = false;
			}
		}
		//lock
		else if( levelGlobalIdx > clearCount ) {
			isLock = true;
		}
		else {
			isLock = false;

			// Enables stars from the first one upward, so starCount must not exceed stars.Length.
			for(int i=0;i<starCount;++i) {
				stars[i].enabled = true;
			}
		}
		
		if(isLock) {
			lockObj.SetActive(true);
			unlockObj.SetActive(false);
			if(buttonAnimation!=null) buttonAnimation.enabled = false;
			if(updownButton!=null) updownButton.enabled = false;
		}
		else {
			lockObj.SetActive(false);
			unlockObj.SetActive(true);
			if(buttonAnimation!=null) buttonAnimation.enabled = true;
			if(updownButton!=null) updownButton.enabled = true;
		}
		
		// Hides the pressed-state object so the button starts in its up look.
		updownButton.downStateGO.SetActive(false);
		
		// Every tenth level (levelidx 9, 19, 29) is marked SPECIAL.
		if(((levelidx+1) % 10) == 0) {
			kind = LEVELKIND.SPECIAL;
		}
		else {
			kind = LEVELKIND.NORMAL;
		}	

		// Shows the one-based number padded to two digits: levelidx 4 shows "05".
		unlockTitle.text = string.Format("{0,0:D2}", (levelidx+1));
	}  

    #region IHandlerBase Methods

    public void Init(GameObject go, int index, int packageIdx, bool isTutorial) {
        ClearData();
        this.packageIdx = packageIdx;

		this.isTutorial = isTutorial;

		item.sendMessageTarget = go;

        SetlevelIdxA(index);
    }

    public void DoDataExchange() {
    }

    #endregion

    #region IWidget Methods
    
    public Data.Level GetLevelInfo() {
		// Tutorial and normal levels use the same package and level indices, but look them up in
		// different tables.
		if(isTutorial)
			return DataContainer<Data.Root>.Data.TutorialTables[packageIdx].infos[levelidx];
        return DataContainer<Data.Root>.Data.PackageTables[packageIdx].infos[levelidx];
    }
    #endregion

	// 이전 기록을 덮어씌우는게 아니라 이전 기록을 아에 날림
    void ClearData() {
		
		// The cleared branch in SetlevelIdxA only switches stars on, so without this a reused
		// widget would keep the stars from its earlier level.
		for(int i=0;i<stars.Length; ++i) {
			stars[i].enabled = false;
		}
    }

	void Awake() {
        // Caches the components that Init and SetlevelIdxA use.
        item = GetComponent<tk2dUIItem>();
		buttonAnimation = GetComponent<ButtonAnimation>();
		updownButton = GetComponent<tk2dUIUpDownButton>();

	}
}
