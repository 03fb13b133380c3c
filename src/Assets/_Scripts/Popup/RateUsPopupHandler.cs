/*
 * A rate-us prompt. Sure opens the store page, closes the popup, records rate state 2, grants 5
 * hints and shows ThankyouPopup half a second later. No thanks and close only close the popup.
 */
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.Store;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class RateUsPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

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
        Scene.ClosePopup("RateUsPopup", null);
    }

    private void OnClickSure()
    {
        UncleBill.OpenStore(null, true);
        Scene.ClosePopup("RateUsPopup", null);
        GameData.SaveRate(2);
        Wallet.Gain("hint", 5);

        // Invoke finds ShowThankyouPopup by its name string, so renaming that method would stop
        // the thank-you popup from opening.
        Invoke("ShowThankyouPopup", 0.5f);
    }

    private void OnClickClose()
    {

        Scene.ClosePopup("RateUsPopup", null);
    }

    /// <summary>
    /// 감사합니다 팝업 띄우기
    /// </summary>
    void ShowThankyouPopup()
    {
        Scene.ShowPopup("ThankyouPopup");
    }
}
