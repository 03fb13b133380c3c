/*
 * Container for reward messages, each with a type, a reward kind, an amount and an expiry date,
 * kept in a list that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MessageData
{
	public enum TYPE {
		DAILY=0,
	}
	
	public enum REWARD{
		HINT=0,
	}
	
	public class MessageInfo
	{
		public TYPE 	type;
		public REWARD 	reward;
		public int 		amount;
		public DateTime	expireDate;
	}
	
	public List<MessageInfo> infos=new List<MessageInfo>();
	
	public MessageData()
	{
		infos = new List<MessageInfo>();
	}
}
