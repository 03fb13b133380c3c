/*
 * A quit-confirmation popup. It moves a medium-rectangle ad into view and hides the normal banner
 * for users who are not rich, then reverses both on leave. Yes quits the application; close, no
 * and escape close the popup.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.Store;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class QuitPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

    public Transform content;

    public void DoDataExchange() {

    }

    public void OnEnterPopup(object param) {
        ShowAdMediumRectangle();
    }

    private void ShowAdMediumRectangle()
    {
        // The banner's pixel height is converted to world units through this popup's camera, so
        // the content can sit at that height.
        float bannerHeightInPixel = 0.0f;
        float bannerHeight = 0.0f;
        bannerHeightInPixel = AdMediumRectangle.Instance.GetBannerHeightInPixel();
        bannerHeight = BMTool.ConvertPixelToWorldLength(cam, bannerHeightInPixel);

        // Without the ad, users who are rich keep the content at a fixed y of 4.7.
        content.localPosition = new Vector3(0, 4.7f, -1f);
        // Non-rich users swap the normal banner for the medium rectangle.
        if (!UncleBill.IsRich)
        {
            Context.AdManager.CurrentBanner.Hide();
            AdMediumRectangle.Instance.ShowMediumRectangle();
            content.localPosition = new Vector3(0, bannerHeight, -1f);
        }
    }

    public void OnLeavePopup() {
        
        // 중앙상단 광고 없앰
        if (AdMediumRectangle.Instance.IsBannerVisible)
            AdMediumRectangle.Instance.DestroyMediumRectangle(false);

        // Puts back the banner hidden in ShowAdMediumRectangle, using the same rich check.
        if (!UncleBill.IsRich)
        {
            Context.AdManager.CurrentBanner.Show();
        }
       
    }
    
    private void OnClick(tk2dUIItem item) {
        var name = item.gameObject.name;

        if (name.Equals("closeBtn")) {
            Scene.ClosePopup("QuitPopup", "close");
        } else if(name.Equals("noBtn")) {
            Scene.ClosePopup("QuitPopup", "close");
        } else if(name.Equals("yesBtn")) {
            // Quits through the native layer rather than closing the popup.
            NativeInterface.ApplicationQuit();
        } 

        BMSoundHelper.Play("btn_click", false, 1.0f);
    }

    private void OnEscape() {
        Scene.ClosePopup("QuitPopup", "close");
    }
}
