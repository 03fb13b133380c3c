// Stand-in for the maker's wallet: item counts (hint, adfree, ...) kept in PlayerPrefs as "wallet_" + id, written through at each change
using System;
using PriveLio.Store;
using UnityEngine;

namespace PriveLio
{
	public class InventoryItem
	{
		public string id;
		public int count;

		public InventoryItem(string id, int count)
		{
			this.id = id;
			this.count = count;
		}
	}

	public static class Wallet
	{
		const string KeyPrefix = "wallet_";

		// the item with its new count, and the change
		public static event Action<InventoryItem, int> itemChangedCallback;

		static Wallet()
		{
			Player.OnReset += () => itemChangedCallback = null;
		}

		public static int GetItemCount(string id)
		{
			return PlayerPrefs.GetInt(KeyPrefix + id, 0);
		}

		public static InventoryItem Get(string id)
		{
			return PlayerPrefs.HasKey(KeyPrefix + id) ? new InventoryItem(id, GetItemCount(id)) : null;
		}

		public static void Gain(string id, int count, string reason = null)
		{
			Set(id, GetItemCount(id) + count, count);
		}

		public static void Gain(ShopItem item)
		{
			if (item == null || item.rewards == null) return;
			foreach (ShopItem.Package p in item.rewards) Gain(p.itemId, p.count);
		}

		public static bool Use(string id, int count)
		{
			int have = GetItemCount(id);
			if (have < count) return false;
			Set(id, have - count, -count);
			return true;
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}

		static void Set(string id, int total, int change)
		{
			PlayerPrefs.SetInt(KeyPrefix + id, total);
			PlayerPrefs.Save();
			Debug.Log("Wallet: " + id + " " + total + " (" + (change >= 0 ? "+" : "") + change + ")");
			Action<InventoryItem, int> cb = itemChangedCallback;
			if (cb != null) cb(new InventoryItem(id, total), change);
		}
	}
}
