using System;
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.Store;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class RatePopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject curtain;

	public void DoDataExchange() {
	}

	public void OnEnterPopup(object param) {
        // Opening this popup records rate state 1. Sending feedback or rating elsewhere records 2.
        GameData.SaveRate(1);
		GameData.didShowRatePopup = true;
	}

	public void OnLeavePopup() {

		// 15초 이전에 뒤로가기가 눌러지기 때문에 여기 들어오고, 그 다음 코루틴에서 팝업호출 무조건 실패함. 
		// 따라서, 평가 팝업을 한번이라도 띄웠다면 더 이상 평가 팝업 호출하지 못하도록 함.
        Director.canShowRatePopup = false; 
	}

	private void OnClick(tk2dUIItem item) {
		var name = item.gameObject.name;

		// The string passed to ClosePopup tells the three closing choices apart.
		if(name.Equals("closeBtn")) {
			Scene.ClosePopup("RatePopup", "close");
		} else if(name.Equals("notReallyBtn")) {
			Scene.ClosePopup("RatePopup", "feedback");
		} else if(name.Equals("loveItBtn")) {
			Scene.ClosePopup("RatePopup", "rateus");
		}
		else if(name.Equals("rateBtn"))
		{
			UncleBill.OpenStore(null, true);
		}
		else if(name.Equals("contactBtn"))
		{
			NativeInterface.SendFeedback("contact@helpdesk.example", null);
		}
		BMSoundHelper.Play("btn_click", false, 1.0f);
	}
	
	private void OnEscape() {
		Scene.ClosePopup("RatePopup", "close");
	}
}
