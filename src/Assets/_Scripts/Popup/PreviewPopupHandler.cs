/*
 * A popup that shows two pack names taken from a slash-separated string param and closes on either
 * close button. For example, "Forest/City" puts "Forest" in packName and "City" in prePackName.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class PreviewPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

    public tk2dTextMesh packName;
    public tk2dTextMesh prePackName;

    string[] datas;

    public void DoDataExchange() {
    }

    public void OnEnterPopup(object param) {
        string strParam = (string)param;
        // A param with no '/' yields one field, and datas[1] then throws.
        datas = strParam.Split(new char[] { '/' });

        packName.text = datas[0];
        prePackName.text = datas[1];
    }

    public void OnLeavePopup() {
    }

    private void OnClick(tk2dUIItem item) {
        var name = item.gameObject.name;

        if (name.Equals("closeBtn")) {
            Scene.ClosePopup("PreviewPopup", "close");
        }
		else if (name.Equals("closeBtn2"))
		{
			Scene.ClosePopup("PreviewPopup", "close");
		}

        BMSoundHelper.Play("btn_click", false, 1.0f);

    }
}
