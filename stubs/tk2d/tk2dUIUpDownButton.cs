// Stand-in for tk2d's tk2dUIUpDownButton: shows its down state object while the item is pressed.
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class tk2dUIUpDownButton : tk2dUIBaseItemControl
{
	private GameObject _downStateGO;

	// when the scene gave none, a blank child stands in, as for the game's own unset references
	public GameObject downStateGO
	{
		get
		{
			if (_downStateGO == null)
			{
				_downStateGO = new GameObject("downStateGO");
				_downStateGO.transform.SetParent(transform, false);
				_downStateGO.SetActive(false);
			}
			return _downStateGO;
		}
		set { _downStateGO = value; }
	}

	void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnUp += ButtonUp;
		}
	}

	void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnUp -= ButtonUp;
		}
	}

	void ButtonDown()
	{
		downStateGO.SetActive(true);
	}

	void ButtonUp()
	{
		downStateGO.SetActive(false);
	}
}
