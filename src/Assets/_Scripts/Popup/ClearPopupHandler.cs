/*
 * A level-clear popup driven by a slash-separated string param. Field 0 is the star count, 1 the
 * time or move count, 2 the best, 3 a special flag, 4 the "tutorial" marker and 5 the move target.
 * OnEnterPopup parses the string, resets the visuals through Init, fills in the text panel for the
 * game type, then starts coStarAnimation. That coroutine reveals the panel, the stars and the
 * buttons step by step while the button colliders are off. OnClick does nothing while the
 * coroutine runs. Update spins one of two light transforms once infos is set.
 */
using System.Collections;
using PriveLio;
using PriveLio.Diagnostics;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class ClearPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

	public BoxCollider[] buttonColliders;
	public GameObject A;
	public MeshRenderer[] stars;
	public GameObject[] particles;
	public MeshRenderer[] buttons;
	public MeshRenderer[] buttonnames;
	public GameObject videoButton;
	public Transform transformLight;
	/// <summary>
	/// Stays true for the whole of coStarAnimation, and OnClick returns early while it is true.
	/// </summary>
	private bool IsStarAnimation = false;
	private int isSpecialLevel;

	/// <summary>
	/// Stays null until the first OnEnterPopup, so Update does nothing before then.
	/// </summary>
	private string[] infos;
	//a타입
	public tk2dTextMesh besttime;
	public tk2dTextMesh currenttime;

	//b타입
	public tk2dTextMesh txtMove;
	public tk2dTextMesh txtTarget;
	public tk2dTextMesh txtBest;

	public GameObject timeObj;
	public GameObject movedObj;


	public GameObject B;
	public MeshRenderer[] buttons_B;
	public MeshRenderer[] buttonnames_B;
	public GameObject star_B;
	public Transform light_B;
	bool IsShowStar = false;	
	int gainedCoin = 1; //획득코인 1배, 2배

	public GameObject rewardObj;                    //두배버튼 팝업
	public Transform beforeReward;
	public Transform afterReward;

	private void Update(){
		if(infos == null)
			return;
		// Non-tutorial clears spin transformLight at 10 degrees per second; the tutorial spins
		// light_B, but only after its star is shown.
		if(!infos[4].Equals("tutorial"))
			transformLight.Rotate(0, 0, 10 * Time.deltaTime);
		else
		{
		if(IsShowStar)
			light_B.Rotate(0, 0, 10 * Time.deltaTime);
		}
	}

    public void DoDataExchange() {
    }

	public void OnEnterPopup(object param)
    {
		Debugger.Assert(besttime != null);
		Debugger.Assert(currenttime != null);
		Debugger.Assert(!ReferenceEquals(param, null));

		// Example param "3/125/98/0/normal/20": 3 stars, t = 125, best 98, not special, not
		// tutorial, move target 20. Any field 4 other than "tutorial" takes the non-tutorial path,
		// and fewer than six fields makes the indexing throw.
		var infostr = (string) param;
		infos = infostr.Split(new char[] { '/' });

		var t = int.Parse(infos[1]);
		var best_t = int.Parse(infos[2]);
		isSpecialLevel = int.Parse(infos[3]);

		//B 타입 추가
		var moveCount = int.Parse(infos[5]);


	
        // Init reads infos[4], so it must run after the split above.
        Init();

		if(!infos[4].Equals("tutorial"))
		{
			A.SetActive(true);
			B.SetActive(false);

			if(GameData.GameType == GAMETYPE.ATYPE)
			{
				// Shows times as m:ss: t = 125 gives "2:05".
				currenttime.text = string.Format("{0}:{1}", t/60, ((t%60)).ToString("D2"));
				besttime.text = string.Format("{0}:{1}",best_t/60, ((best_t%60)).ToString("D2"));
			}
			else if(GameData.GameType == GAMETYPE.BTYPE)
			{
				// The move type shows target, moves and best as plain numbers.
				txtTarget.text = string.Format("{0}", moveCount);
				txtMove.text = string.Format("{0}", t);
				txtBest.text = string.Format("{0}", best_t);
			}
		}
		else
		{
			A.SetActive(false);
			B.SetActive(true);
		}

		// The star count comes from field 0 and indexes both stars and particles, so it must not
		// exceed either array's length.
		StartCoroutine(coStarAnimation(int.Parse(infos[0])));
    }

    public void OnLeavePopup() {
		// Reuses the infos from the last OnEnterPopup to choose which set of visuals to hide.
		Init();
    }

	//클리어
	void Init()
	{
		timeObj.SetActive(false);
		movedObj.SetActive(false);

		if(!infos[4].Equals("tutorial"))
		{
			videoButton.SetActive(false);
			for(int i=0;i<stars.Length;i++)
			{
				stars[i].enabled = false;
				particles[i].SetActive(false);
			}

			for(int i=0;i<buttons.Length;i++){
				// Hides both the button and its label so the coroutine's FadeIn can reveal them.
				buttons[i].enabled= buttonnames[i].enabled = false;
			}
		}
		else
		{
			//튜토리얼
			IsShowStar = false;
			star_B.SetActive(false);
			for(int i=0;i<buttons_B.Length;i++){
				buttons_B[i].enabled = buttonnames_B[i].enabled = false;
			}
		}
	}

	IEnumerator coStarAnimation (int count) {

		IsStarAnimation = true;

		// The colliders stay off for the whole timeline: 0.5 s, text panel, 0.5 s, sound, 0.05 s,
		// 0.2 s per star, 0.5 s, 0.1 s per button, 0.5 s.
		foreach(var b in buttonColliders) {
			b.enabled = false;
		}

		yield return new WaitForSeconds (0.5f);

		if(!infos[4].Equals("tutorial"))
		{
		if(!infos[4].Equals("tutorial"))
		{
			// The time game type shows the time panel; the move game type shows the move panel.
			if(GameData.GameType == GAMETYPE.ATYPE)
			{
				timeObj.SetActive(true);
				movedObj.SetActive(false);
			}
			else if(GameData.GameType == GAMETYPE.BTYPE)
			{
				timeObj.SetActive(false);
				movedObj.SetActive(true);
			}
		}
		
		yield return new WaitForSeconds (0.5f);



		BMSoundHelper.Play ("addstar", false, 1);

		yield return new WaitForSeconds (0.05f);

		for(int i=0;i<count; ++i) {
			stars[i].enabled = true;
			particles[i].SetActive(true);

			yield return new WaitForSeconds (0.2f);
		}

		yield return new WaitForSeconds (0.5f);

		// Hides the reward popup before the result buttons fade in.
		rewardObj.SetActive(false);
		
		for(int i=0;i<buttons.Length; ++i)
		{
			buttons[i].gameObject.FadeIn(0.8f);
			buttonnames[i].gameObject.FadeIn(0.8f);
			yield return new WaitForSeconds (0.1f);
		}

		yield return new WaitForSeconds (0.5f);

		}
		else
		{
			BMSoundHelper.Play ("addstar", false, 1);

			yield return new WaitForSeconds (0.05f);

			star_B.SetActive(true);
			// Starts the light_B spin in Update.
			IsShowStar = true;

			yield return new WaitForSeconds (0.5f);

			for(int i=0;i<buttons_B.Length; ++i)
			{
				buttons_B[i].gameObject.FadeIn(0.8f);
				buttonnames_B[i].gameObject.FadeIn(0.8f);
				yield return new WaitForSeconds (0.1f);
			}
		}
		
		foreach(var b in buttonColliders) {
			b.enabled = true;
		}

		IsStarAnimation = false;
	}

	public void OnClick(tk2dUIItem item) {

		if(IsStarAnimation)
			return;

		Debugger.Assert(item != null);
		var name = item.gameObject.name;

		BMSoundHelper.Play("btn_click", false, 1.0f);

		// Buttons are told apart by GameObject name, and the result string tells the caller what
		// to do next. Other names only play the click sound.
		if(name.Equals("levelBtn")) {
			Scene.ClosePopup("ClearPopup", "level");
		} else if(name.Equals("replayBtn")) {
			Scene.ClosePopup("ClearPopup", "replay");
		} else if(name.Equals("nextBtn")) {
            Scene.ClosePopup("ClearPopup", "nextplay");
        }
    }

    private void OnClickWatch()
    {
        BMSoundHelper.Play("btn_click", false, 1.0f);

        if (Context.AdManager.IsPossibleToShowVideo())
        {
            // Only a video reported as successful swaps the reward display, by scaling
            // beforeReward to zero and afterReward to one.
            Context.AdManager.ShowVideo("Reward", (bool result) =>
            {
                if (result)
                {
                    beforeReward.localScale = Vector3.zero;
                    afterReward.localScale = Vector3.one;
                }
            });
        }
    }

    private void OnClickGet()
    {
        BMSoundHelper.Play("btn_click", false, 1.0f);
        rewardObj.SetActive(false);
        afterReward.localScale = Vector3.zero;

        // Field 3 of the param is stored here; the value 1 doubles the hint reward.
        if (isSpecialLevel == 1)
        {
            gainedCoin *= 2;
        }
        Wallet.Gain("hint", gainedCoin);
        Wallet.Save();
    }
}
