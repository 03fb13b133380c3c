// Stand-in for the maker's billing (UncleBill): the store answers unpaid, nothing is bought or restored; the shop items come from a small table
using System;
using UnityEngine;

namespace PriveLio.Store
{
	public class UncleBill
	{
		static readonly ShopItem[] items =
		{
			new ShopItem("5hints", true, "hint", 5),
			new ShopItem("27hints", true, "hint", 27),
			new ShopItem("55hints", true, "hint", 55),
			new ShopItem("130hints", true, "hint", 130),
			new ShopItem("adfree", false, "adfree", 1),
		};

		// the player paid (no ads); false unless set, set back by Player.Reset
		public static bool IsRich { get; set; }

		static UncleBill()
		{
			Player.OnReset += () => IsRich = false;
		}

		public ShopItem GetShopItemByID(string id)
		{
			return Array.Find(items, i => i.id == id);
		}

		public ShopItem GetShopItemByPriceID(string priceID)
		{
			return Array.Find(items, i => i.priceID == priceID);
		}

		public static void AskForBuy(string priceID, bool consumable, Action<bool> callback)
		{
			Debug.Log("purchase refused: " + priceID);
			if (callback != null) callback(false);
		}

		public static void RestoreAllPurchases(Action<string[]> callback)
		{
			Debug.Log("restore purchases: none found");
			if (callback != null) callback(new string[0]);
		}

		public static void OpenStore(string appID, bool review)
		{
			Application.OpenURL("market://details?id=" + (appID ?? Context.BMPlatform.appID));
		}
	}
}
