/*
 * Shows the cleared package's name passed in on entry, and when nextBtn is clicked closes the
 * popup with a result string that the caller reads to decide what plays next.
 */
using System;
using UnityEngine;

public class ClearPackagePopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd
{
	#region SerializeField
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject curtain;
	#endregion
	
	public tk2dTextMesh pacName;
	
    public void DoDataExchange()
    {
    }

    public void OnEnterPopup(object param)
    {
    	pacName.text = (string) param;
    	Director.canShowRatePopup = true;
    }

    public void OnLeavePopup()
    {
    }
    
	public void OnClick(tk2dUIItem item)
	{
		var name = item.gameObject.name;
		if (name.Equals("nextBtn"))
		{
			// Only the exact name "Tutorial" gives "nextplay"; any other name gives "next".
			if (pacName.text != "Tutorial")
				Scene.ClosePopup("ClearPackagePopup", "next");
			else
				Scene.ClosePopup("ClearPackagePopup", "nextplay");
		}
		
		BMSoundHelper.Play("btn_click", false, 1f);
	}
}
