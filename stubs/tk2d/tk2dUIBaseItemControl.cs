// Stand-in for tk2d's tk2dUIBaseItemControl: a control driven by the tk2dUIItem on its object.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	private tk2dUIItem _uiItem;

	// a property found on the object when unset, so that no stray item is made for it
	public tk2dUIItem uiItem
	{
		get
		{
			if (_uiItem == null)
				_uiItem = GetComponent<tk2dUIItem>();
			return _uiItem;
		}
		set { _uiItem = value; }
	}

	public GameObject SendMessageTarget
	{
		get { return uiItem != null ? uiItem.sendMessageTarget : null; }
		set
		{
			if (uiItem != null)
				uiItem.sendMessageTarget = value;
		}
	}

	protected void DoSendMessage(string methodName, object parameter)
	{
		GameObject target = SendMessageTarget;
		if (target != null && !string.IsNullOrEmpty(methodName))
			target.SendMessage(methodName, parameter);
	}
}
