/*
 * Holds the in-memory list of reward messages and stores it as JSON in the game record's
 * notiMessage field. Load merges the saved list into memory, Add and Remove edit the list, and
 * Save writes it back. RegisterLocalNoti schedules one alert for the next day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;
using PriveLio;
using Data;

public class LocalNotiManager : Singleton<LocalNotiManager> {
	private MessageData messages = new MessageData();
	
	public void Load()
	{	
		if(messages == null) messages = new MessageData();
		
		MessageData oldMessage = null;
		if( !string.IsNullOrEmpty(DataContainer<Data.Root>.Data.gameData.record.notiMessage))
		{
			oldMessage = JsonReader.Deserialize<MessageData>(DataContainer<Data.Root>.Data.gameData.record.notiMessage);
		}
		if(oldMessage == null)
			oldMessage = new MessageData();
		
		// Appends rather than replaces, so the saved entries join whatever the list already holds.
		messages.infos.AddRange( oldMessage.infos );
	}
	
	public void Save()
	{
		if(messages != null)
		{
			DataContainer<Data.Root>.Data.gameData.record.notiMessage = JsonWriter.Serialize(messages);
			DataContainer<Data.Root>.Data.gameData.SaveContext();
		}
	}
	
	public void Add(MessageData.MessageInfo data)
	{
		messages.infos.Add(data);
	}
	
	public void Remove(MessageData.MessageInfo data)
	{
		if(messages.infos.Contains(data))
			messages.infos.Remove(data);
	}
	
	public List<MessageData.MessageInfo> GetMessages()
	{
		return messages.infos;
	}
	
	public void RegisterLocalNoti(){
		
		
		// A stored 0 under NOTIFICATION_KEY means alerts are off, and a missing key counts as on.
		if (PlayerPrefs.GetInt("NOTIFICATION_KEY", 1) == 0) return;
		
		Alarm.AllUnregister();
		
		// Tomorrow at 12:00 local time, set after Alarm.AllUnregister has run.
		DateTime date = DateTime.Today.AddDays(1).AddHours(12);
		string title = "FREE GIFT";
		String body = "A gift is ready. Get it now!";
		
		
		
		Alarm.Register("FreeGiftNotification", title, body, date, false);	//	repeat 켤 필요 없다. 어차피 ps 켜지마자 0시로 세팅돼있으니까
		
		
	}
}
