// Stand-in for tk2d's tk2dUIItem: a touchable item; the host taps it with SimulateClick.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "OnClick";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;

	// a finger's press and release on the item: down, up, click, then the click message with the item
	public void SimulateClick()
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return;
		if (OnDown != null)
			OnDown();
		if (OnUp != null)
			OnUp();
		if (OnClick != null)
			OnClick();
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
	}
}
