/*
 * A thank-you popup opened by the feedback and rate-us flows; its claim button only closes it with
 * a null result.
 */
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class ThankyouPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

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
	
    private void OnClickClaim() {
        Scene.ClosePopup("ThankyouPopup", null);
    }

}
