/*
 * Rebuilds the message list from LocalNotiManager when the object is enabled and after each claim,
 * placing one prefab per message 2 units apart and showing a count badge. Claiming grants hints
 * through Wallet, removes the message, saves, and then rebuilds.
 */
using UnityEngine;
using PriveLio;
using Data;

public class RTBSPMessage : MonoBehaviour
{
	public GameObject			prefabMessage;
	public tk2dUIScrollableArea scrollableArea;
	public GameObject			noMessage;
	
	public tk2dTextMesh			messageCount;
	public GameObject			parentMessageCount;
	
	private Transform		parent;
	
	void OnEnable(){
		UpdateMessage();
	}
	
	
	void UpdateMessage(){
		parent = scrollableArea.contentContainer.transform;
		for(int i = 0; i < parent.childCount; i++)
		{
			Destroy(parent.GetChild(i).gameObject);
		}

		
		float offset = 2;
		
		GameObject go = null;
		MessageWidget mw = null;
		int count = LocalNotiManager.Instance.GetMessages().Count;
		
		if(count <= 0){
			noMessage.SetActive(true);
		}
		else{
			noMessage.SetActive(false);
			
			for(int i = 0; i < count; i++)
			{
				go = GameObject.Instantiate(prefabMessage) as GameObject;
				go.transform.parent = parent;
				// Rows run downward: row i sits at y = -2i, so three messages sit at 0, -2 and -4.
				go.transform.localPosition = new Vector3(0.35f, (-1 * offset * i), -1);
				
				mw = go.GetComponent<MessageWidget>();
				mw.Init(gameObject, LocalNotiManager.Instance.GetMessages()[i]);
				mw.onClickMessage = OnClickMessage;
				
			}
			
			// The double negation leaves offset times count; for example, 3 messages give a
			// content length of 6.
			scrollableArea.ContentLength = -(-1.0f * offset * (float)count);
		}
		
		
		
		if(count <= 0){
			parentMessageCount.SetActive(false);
		}else{
			parentMessageCount.SetActive(true);	
			messageCount.text = string.Format("{0}", count);
		}
	}
	
	void OnClickMessage(MessageWidget mw){
		
		if(mw == null) return;
		
		Wallet.Gain("hint", mw.info.amount, null);
		Wallet.Save();
		LocalNotiManager.Instance.Remove(mw.info);
		LocalNotiManager.Instance.Save();
		
		UpdateMessage();
	}
	
	void OnClickAllMessage(tk2dUIItem item){
		MessageWidget mw = null;
		
		for(int i = 0; i < parent.childCount; i++)
		{
			mw = parent.GetChild(i).gameObject.GetComponent<MessageWidget>();
			if(mw == null) continue;
			Wallet.Gain("hint", mw.info.amount, null);
			Wallet.Save();
			// The manager is saved once after the loop, not once per message.
			LocalNotiManager.Instance.Remove(mw.info);
		}
		LocalNotiManager.Instance.Save();
		UpdateMessage();
	}
}
