/*
 * A pause popup with button dispatch by name. Close, resume and escape all close it with "close".
 * Support sends feedback and records rate state 2, leaving the popup open.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class PausedPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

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
	
	private void OnClick(tk2dUIItem item) {
        var name = item.gameObject.name;

		if (name.Equals("closeBtn")) {
            Scene.ClosePopup("PausedPopup", "close");
        } else if(name.Equals("resumeBtn")) {
            Scene.ClosePopup("PausedPopup", "close");
        } else if(name.Equals("supportBtn")) {
            BMCommon.Share.SendFeedback();
			// The same rate state 2 is saved by the feedback and rate-us flows when they complete.
			GameData.SaveRate(2);
        }

        // Plays after any click, whether or not the name matched.
        BMSoundHelper.Play("btn_click", false, 1.0f);
    }

    private void OnEscape() {
        Scene.ClosePopup("PausedPopup", "close");
    }
}
