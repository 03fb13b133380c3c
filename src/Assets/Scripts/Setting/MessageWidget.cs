/*
 * A row for one hint message: it shows an icon chosen by message type, the hint amount and the
 * expiry date. A click hands the widget itself to the onClickMessage delegate. The collider is
 * enabled on Awake and stays on until OnDisableCollider turns it off.
 */
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class MessageWidget : MonoBehaviour, IHandlerBase, IWidget {
    public string[] ITEMNAME;
	public MessageData.MessageInfo info {get;set;}

    public tk2dSprite itemIcon;

    public tk2dTextMesh subjectLabel;
    public tk2dTextMesh descriptionLabel;

    public BoxCollider GetButtonCollider;

	public delegate void OnClickMessage(MessageWidget mw);

    public OnClickMessage onClickMessage;
    public tk2dUIItem item;

	void Awake()
    {
        GetButtonCollider.enabled = true;
    }

    public void Init(GameObject go, MessageData.MessageInfo info)
    {
        this.info = info;
        // The message type enum is cast to an index, so ITEMNAME needs one sprite name per type,
        // in enum order.
        itemIcon.SetSprite(ITEMNAME[(int)info.type]);

        subjectLabel.text = string.Format("{0} Hints", info.amount);
        // The expiry is shown as a four-digit year, month and day separated by slashes.
        descriptionLabel.text = string.Format("within {0}", info.expireDate.ToString("yyyy/MM/dd"));
    }

	public void DoDataExchange() {
	}

    public void OnDisableCollider()
    {
        GetButtonCollider.enabled = false;
    }

	public void OnClick() {
        // A click with no subscriber does nothing.
        if (onClickMessage != null)
        {
            onClickMessage(this);
        }

    }
}
