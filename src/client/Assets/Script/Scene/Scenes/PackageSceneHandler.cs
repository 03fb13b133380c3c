/*
 * Drives a paged package-selection screen: on entering, a coroutine sizes the scroll pages from
 * the package table and tutorial progress, binds the widgets under the scroll content, and scrolls
 * to the page matching the player's clear count. Page changes from swipes or the arrow buttons go
 * through OnChangedPage, which keeps currentIndex, the arrow visibility and the title in sync.
 * Clicks are dispatched by GameObject name to scene changes or popups. OnLeaveScene drops the
 * widget references so the next entry rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PriveLio.Diagnostics;

public class PackageSceneHandler : MonoBehaviour, IScrollPage, IScrollLevel, IHandlerBase, IGameScene
{
    #region SetSelf
    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;
    #endregion // end SetSelf

    #region GameObject
    public tk2dUIScrollPage scrollPage;
    public tk2dUIScrollableArea scrollableArea;
    public tk2dTextMesh packageName;
    public tk2dTextMesh starCount;
    public GameObject LButton;
    public GameObject RButton;
    #endregion // end GameObject

    #region Instance
    private List<PackageWidget> pacWidgetList;
    private TutorialPackageWidget tutorialPacWidget;
    private int currentIndex;
    private bool isTutorial;
    #endregion // end Instance

    #region SetWidgets
    void SetTutorialPackageWidget()
    {
        PackagePage page = null;
        page = scrollableArea.contentContainer.transform.GetChild(0).GetComponent<PackagePage>();

        tutorialPacWidget = page.gameObject.transform.GetChild(0).GetComponent<TutorialPackageWidget>();
        page = null;
    }

    /// <summary>
    /// Child 0 of the content container is the tutorial page, so scanning starts at 1; widgets are
    /// appended page by page in child order, which must match package index order for
    /// InvalidateWidget.
    /// </summary>
    void SetPackageWidget()
    {
        List<PackagePage> pageList = new List<PackagePage>();
        for (int count = 1; count < scrollableArea.contentContainer.transform.childCount; count++)
        {
            PackagePage page = scrollableArea.contentContainer.transform.GetChild(count).GetComponent<PackagePage>();
            Debugger.Assert(page != null);

            pageList.Add(page);
        }

        // The list is only appended to here, so it relies on OnLeaveScene clearing it to avoid
        // duplicates when the scene is entered again.
        if (pacWidgetList == null)
            pacWidgetList = new List<PackageWidget>();

        for (int count = 0; count < pageList.Count; count++)
        {
            for (int pIndex = 0; pIndex < pageList[count].gameObject.transform.childCount; pIndex++)
            {
                PackageWidget widget = pageList[count].gameObject.transform.GetChild(pIndex).GetComponent<PackageWidget>();
                Debugger.Assert(widget != null);

                pacWidgetList.Add(widget);
            }
        }

        pageList.Clear();
        pageList = null;
    }
    #endregion // end SetWidgets

    #region InvalidateWidget
    void InvalidateWidgetForTutorial()
    {
        tutorialPacWidget.Init(gameObject);
    }

    /// <summary>
    /// Every 20 clears unlock the next package: with a clear count of 45, packages 0 and 1 are open
    /// and complete, package 2 is open but not complete (45 &lt; 60), and package 3 is locked (45
    /// &lt; 60).
    /// </summary>
    void InvalidateWidget()
    {
        bool isOpend = false;
        bool isComplete = false;

        var clrearCount = GameData.GetClearCount();
        // Indexes pacWidgetList by package index, so there must be at least as many widgets as
        // package tables.
        for (int pacIdx = 0; pacIdx < DataContainer<Data.Root>.Data.PackageTables.Length; pacIdx++)
        {
            var prevPackClearCount = pacIdx * 20;

            isOpend = clrearCount >= prevPackClearCount;
            isComplete = clrearCount >= (pacIdx + 1) * 20;

            pacWidgetList[pacIdx].Init(gameObject, pacIdx, isOpend, isComplete);
            pacWidgetList[pacIdx].SetActive(true);
        }
    }
    #endregion // end InvalidateWidget

    void SetPageInfo(int pageIndex)
    {
        // Page 0 is the tutorial and each later page holds five packages, so this is the first
        // package on the page: page 2 gives package 5.
        int curPackage = (pageIndex - 1) * 5;

        if (pageIndex <= 0)
        {
            packageName.text = string.Format("Tutorial");
        }
        else if (curPackage >= DataContainer<Data.Root>.Data.PackageTables.Length)
        {
            packageName.text = string.Format("Packages");
        }
        else
        {
            packageName.text = DataContainer<Data.Root>.Data.PackageTables[curPackage].name;
        }
    }

    void SetButton(int pageIndex)
    {
        if (pageIndex <= 0)
        {
            LButton.SetActive(false);
        }
        else
        {
            LButton.SetActive(true);
        }

        // The left arrow is hidden on the first page and the right arrow on the last page, so
        // OnClickNavi never steps outside the page range.
        if (pageIndex >= scrollPage.PageCount - 1)
        {
            RButton.SetActive(false);
        }
        else
        {
            RButton.SetActive(true);
        }
    }

    #region IHandlerBase
    public void DoDataExchange()
    {
    }
    #endregion

    #region Animation
    IEnumerator coAnimation(bool needAnimation)
    {
        {
            // This rounds up to whole pages of five: 12 packages give 12 / 5 = 2, with remainder
            // 2, so 3 pages.
            int pageCount = DataContainer<Data.Root>.Data.PackageTables.Length / 5;

            if (DataContainer<Data.Root>.Data.PackageTables.Length % 5 > 0)
                pageCount++;

            // Until the tutorial clear count reaches 9, only the tutorial page exists; after that
            // there is one extra page in front of the package pages, so 12 packages give 4 pages.
            scrollPage.PageCount = GameData.GetTutorialClearCount() < 9 ? 1 : pageCount + 1;
			isTutorial = GameData.GetTutorialClearCount() < 9 ? true : false;
        }

        currentIndex = 0;

        if (isTutorial == true)
        {
            currentIndex = 0;
        }
        else
        {
            // This rounds the clear count up to a multiple of 100: 250 clears give 2, with
            // remainder 50, so page 3. With 0 clears, the count is raised to 1 so a finished
            // tutorial still lands on the first package page.
            currentIndex = GameData.GetClearCount() / 100;

            if (GameData.GetClearCount() % 100 > 0)
                currentIndex++;

            if (currentIndex <= 0)
                currentIndex = 1;
        }

        starCount.text = string.Format("{0}", GameData.GetTotalStarCount());

        // The tutorial widget is bound in both branches; package widgets are bound only once the
        // tutorial pages are passed, since only then do their pages exist.
        if (isTutorial == true)
        {
            SetTutorialPackageWidget();
            InvalidateWidgetForTutorial();
        }
        else
        {
            SetTutorialPackageWidget();
            InvalidateWidgetForTutorial();
            SetPackageWidget();
            InvalidateWidget();
        }

        // With animation, the view first jumps to page 0 without animating and waits for the same
        // 0.5 seconds, so the later scroll to currentIndex is visible.
        if (needAnimation == true)
        {
            scrollPage.ChangePage(0, false, .5f);
            SetPageInfo(0);
            SetButton(0);
            yield return new WaitForSeconds(.5f);
        }
        
        scrollPage.ChangePage(currentIndex, needAnimation, .5f);
        SetPageInfo(currentIndex);
        SetButton(currentIndex);

        // The rating popup is offered at most on clear counts that are positive multiples of 40,
        // and not once the stored rate value reaches 2.
        if (!GameData.didShowRatePopup && Director.canShowRatePopup 
		    && GameData.GetClearCount() > 0 && GameData.GetClearCount() % 40 == 0)
        {
                int rateIndex = PlayerPrefs.GetInt(GameData.RATE_KEY, 0);
                if (rateIndex >= 2)
                    yield break;

                // The popup returns a string; "feedback" and "rateus" open follow-up popups, and
                // "close" does nothing.
                Scene.ShowPopup("RatePopup", null,delegate(object result) 
                {
                    string r = (string)result;
                    
                    if (r == "feedback")
					{
                        Scene.ShowPopup("FeedBackPopup");
                    }
                    else if (r == "rateus")
                    {
                        Scene.ShowPopup("RateUsPopup");
                    }
                    else if (r == "close")
                    {

                    }
                });
        }

        yield break;
    }

    #endregion // end Animation

    #region IGameScene
    public void OnEnterScene(object param)
    {
        Debugger.Assert(scrollPage != null);
        Debugger.Assert(scrollableArea != null);
        Debugger.Assert(packageName != null);
        Debugger.Assert(starCount != null);

        // The scene parameter must be a boxed bool; anything else fails on the unboxing cast.
        bool needAnimation = (bool)param;
        StartCoroutine(coAnimation(needAnimation));
    }

    /// <summary>
    /// Releasing the widget references makes the next coAnimation run rebind them from the
    /// hierarchy.
    /// </summary>
    public void OnLeaveScene()
    {
        // Clear Instance
        if (pacWidgetList != null)
        {
            pacWidgetList.Clear();
            pacWidgetList = null;
        }

        if (tutorialPacWidget != null)
        {
            tutorialPacWidget = null;
        }
    }
    #endregion // end IGameScene

    #region IScrollPage
    public void OnChangedPage(tk2dUIScrollPage scrollPage, GameObject page, int pageIndex)
    {
        // This stores the shown page so that the arrow buttons step relative to what is on screen,
        // including after swipes.
        currentIndex = pageIndex;
        SetButton(pageIndex);
        SetPageInfo(pageIndex);
    }

    public void OnUpdatePage(tk2dUIScrollPage scrollPage, GameObject page, int pageIndex)
    {

    }

    public void OnUpdateLevel(tk2dUIScrollPage scrollPage, GameObject level, int pageIndex, int levelIndex, out bool enable)
    {
        enable = true;
    }
    #endregion

    #region EventHandler
    /// <summary>
    /// Buttons are identified by GameObject name; package widgets are instantiated copies, hence
    /// the "(Clone)" suffix.
    /// </summary>
    void OnClick(tk2dUIItem item)
    {
        string cmd = item.gameObject.name;
        {
            if (cmd.Equals("backBtn"))
            {
                Scene.ChangeTo("MainScene");
            }
        }

        if (cmd.Equals("package(Clone)"))
        {
            // check open
            PackageWidget widget = item.GetComponent<PackageWidget>();
            if (widget == null)
                return;

            // check open
            if (widget.IsOpened == false)
            {
                string previewMessage = widget.GetPreviewMessage();
                if (string.IsNullOrEmpty(previewMessage))
                    return;
                
                Scene.ShowPopup("PreviewPopup", previewMessage);
            }
            else
            {
                // The level scene receives the package index as a string; the tutorial button
                // passes "tutorial" instead.
                Scene.ChangeTo("LevelScene", string.Format("{0}", widget.packIdx));
            }
        }

        BMSoundHelper.Play("btn_click");
    }
    
    void OnClickNavi(tk2dUIItem item)
    {
        string cmd = item.gameObject.name;
        if (cmd.Equals("LButton"))
        {
            // No bounds check here; SetButton hides the arrows on the end pages.
            scrollPage.ChangePage(currentIndex - 1, true, .5f);
        }
        else if (cmd.Equals("RButton"))
        {
            scrollPage.ChangePage(currentIndex + 1, true, .5f);
        }

        BMSoundHelper.Play("btn_click");
    }

    void OnClickTutorialPackage(tk2dUIItem item)
    {
        TutorialPackageWidget widget = item.GetComponent<TutorialPackageWidget>();
        if (widget == null)
            return;

        Scene.ChangeTo("LevelScene", "tutorial");
    }
    /// <summary>
    /// The escape handler leaves for the main scene like the back button, but without the click
    /// sound.
    /// </summary>
    void OnEscape()
    {
        Scene.ChangeTo("MainScene");
    }

    #endregion // EventHandler
}
