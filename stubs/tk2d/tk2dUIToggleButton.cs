// Stand-in for tk2d's tk2dUIToggleButton: a click flips IsOn and sends SendMessageOnToggleMethodName with the button.
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	[SerializeField]
	private bool isOn;

	public string SendMessageOnToggleMethodName = string.Empty;

	public bool IsOn
	{
		get { return isOn; }
		set { isOn = value; }
	}

	void Awake()
	{
		// a toggle's item sends no click message of its own
		if (uiItem != null && uiItem.SendMessageOnClickMethodName == "OnClick")
			uiItem.SendMessageOnClickMethodName = string.Empty;
	}

	void OnEnable()
	{
		if (uiItem != null)
			uiItem.OnClick += ButtonToggle;
	}

	void OnDisable()
	{
		if (uiItem != null)
			uiItem.OnClick -= ButtonToggle;
	}

	public void ButtonToggle()
	{
		isOn = !isOn;
		DoSendMessage(SendMessageOnToggleMethodName, this);
	}
}
