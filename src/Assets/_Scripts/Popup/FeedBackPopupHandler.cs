/*
 * A feedback popup. Send opens the help desk page in the browser, records rate state 2, grants 5
 * hints, closes the popup and, half a second later, opens ThankyouPopup. No thanks and close only
 * close the popup.
 */
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class FeedBackPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

    public void DoDataExchange() {
    }

    public void OnEnterPopup(object param) {
    }

    public void OnLeavePopup() {
    }

    private void OnClickNoThanks()
    {
        Scene.ClosePopup("FeedBackPopup", null);
    }

    private void OnClickSend()
    {

        // The query carries the ad ID, the platform app ID, the bundle version and the platform
        // name.
        string url = string.Format("http://helpdesk.example/en/topics/new/?adid={0}&appid={1}&app_version={2}&os={3}", Profile.ADID, Context.BMPlatform.appID, NativeInterface.GetBundleVersion(), Application.platform.ToString());

        // Records a recover point named "helpy" before handing off to the browser.
        Platform.SetRecoverPoint("helpy");
        Application.OpenURL(url);
        Scene.ClosePopup("FeedBackPopup", null);
        GameData.SaveRate(2);
        Wallet.Gain("hint", 5);

        // Invoke finds the method by its name string, so renaming ShowThankyouPopup would stop the
        // thank-you popup from opening.
        Invoke("ShowThankyouPopup", 0.5f);
    }

    private void OnClickClose()
    {
        Scene.ClosePopup("FeedBackPopup", null);
    }

    /// <summary>
    /// 감사합니다 팝업 띄우기
    /// </summary>
    void ShowThankyouPopup()
    {
        Scene.ShowPopup("ThankyouPopup");
    }

}
