/*
 * A tutorial popup that hides every content page, then shows the one whose index is passed as
 * param. Close, ok and escape close it with "close".
 */
using UnityEngine;

using PriveLio;
using PriveLio.Diagnostics;

public class TutorialPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

	public GameObject[] contents;

	void Init()
	{
		for(int i=0;i<contents.Length;++i)
		{
			contents[i].SetActive(false);
		}
	}

	public void DoDataExchange() {
	}
	
	public void OnEnterPopup(object param) {

		Init();
		// The param must be a boxed int within the bounds of contents, or the cast or the index
		// throws.
		var x = (int)param;
		contents[x].SetActive(true);

	}
	
	public void OnLeavePopup() {
	}
	
	private void OnClick(tk2dUIItem item) {
		var name = item.gameObject.name;
		
		if(name.Equals("closeBtn")) {
			Scene.ClosePopup("TutorialPopup", "close");
		} 
		else if(name.Equals("okBtn")) {
			Scene.ClosePopup("TutorialPopup", "close");
		} 
		
		
		// Plays after any click, whether or not the name matched.
		BMSoundHelper.Play("btn_click", false, 1.0f);
	}
	
	private void OnEscape() {
		Scene.ClosePopup("TutorialPopup", "close");
	}
}
