/*
 * A shop popup that shows the hint count and an ad-free button whose state follows
 * UncleBill.IsRich. Every purchase locks the scene, asks the store and unlocks in the callback.
 * Success stops ads, credits the first reward of the shop item to the wallet, saves, and refreshes
 * the affected display. Restore re-grants the restored non-consumable items that the wallet does
 * not hold.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.Store;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class ShopPopupHandler : MonoBehaviour, IHandlerBase, IPopupWnd {

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

    public tk2dTextMesh hintCount;
    public BoxCollider AdCollider;
    public MeshRenderer AdBlockrender;

    public void DoDataExchange() {
    }

    public void OnEnterPopup(object param) {
        // Both displays are refreshed on each open, since purchases made elsewhere can change
        // them.
        UpdateHintCount();
        InitADBtn();
    }

    public void OnLeavePopup() {
    }

    private void OnClick(tk2dUIItem item) {
        var name = item.gameObject.name;

        if (name.Equals("closeBtn")) {
            Scene.ClosePopup("ShopPopup", "close");
        }
		else if (name.Equals("restoreBtn")) {
			Scene.Lock("Loading...");
			// The callback runs after the store answers; the scene stays locked until then.
			UncleBill.RestoreAllPurchases((string[] items) =>
			{
				Scene.Unlock();
				if (items != null)
				{
					foreach (var i in items)
					{	
						ShopItem bi = Context.UncleBill.GetShopItemByPriceID(i);
						// Only non-consumable items are restored; consumables and unknown price
						// IDs are just logged.
						if (bi != null && !bi.consumable)
						{
							Context.AdManager.Stop();
							InitADBtn();

							ShopItem.Package package = bi.rewards[0];
							InventoryItem count = Wallet.Get(package.itemId);
							// Grants only when the wallet holds none of the first reward item, so
							// restoring twice does not add it twice.
							if (count == null || count.count == 0)
							{

								Wallet.Gain(bi);
								Wallet.Save();
							}
						}
						else
						{
							Debug.Log("UncleBill.UpdateInventory Skipping Item : " + i);
						}
					}
				}
				// The restored flag is written even when no items come back.
				PlayerPrefs.SetInt("PriveLioPlatform.UncleBill.Restored", 1);
				PlayerPrefs.Save();
			});
		} 

		BMSoundHelper.Play("btn_click", false, 1.0f);

    }

	private void OnEscape() {
        Scene.ClosePopup("ShopPopup", "close");
    }

	//광고제거
	void OnClickAdFree()
	{
		BMSoundHelper.Play("btn_click", false, 1.0f);
        Scene.Lock("Loading...");
        string id = "adfree";
		ShopItem bi = Context.UncleBill.GetShopItemByID(id);

		UncleBill.AskForBuy(bi.GetPriceID(), bi.consumable, (bool success) => {
			Scene.Unlock();
            if (success)
			{
				Context.AdManager.Stop();
				// Credits the count of the item's first reward rather than a fixed amount.
				Wallet.Gain("adfree", bi.rewards[0].count);
				Wallet.Save();

				InitADBtn();
            }
        });
	}

	void OnClickHint5()
	{
		BMSoundHelper.Play("btn_click", false, 1.0f);

		Buyhint(5);

	}

	void OnClickHint27()
	{
		BMSoundHelper.Play("btn_click", false, 1.0f);

		Buyhint(27);

	}

	void OnClickHint55()
	{
		BMSoundHelper.Play("btn_click", false, 1.0f);

		Buyhint(55);

	}

	void OnClickHint130()
	{
		BMSoundHelper.Play("btn_click", false, 1.0f);

		Buyhint(130);

	}

	void Buyhint(int count)
	{
		Scene.Lock("Loading...");
		// The count forms the shop item ID: 27 gives "27hints".
		string name = string.Format("{0}hints", count);
		
		ShopItem bi = Context.UncleBill.GetShopItemByID(name);

        UncleBill.AskForBuy(bi.GetPriceID(), bi.consumable, (bool success) => {
			Scene.Unlock();
            if (success)
            {
				// Any successful hint purchase also stops ads.
				Context.AdManager.Stop();
				Wallet.Gain("hint", bi.rewards[0].count);
				Wallet.Save();

				UpdateHintCount();
            }
        });
	}

	void UpdateHintCount()
	{
		hintCount.text = string.Format("{0}", Wallet.GetItemCount("hint"));
	}

	void InitADBtn()
	{
		// The two are opposite: users who are rich get the block image and no clickable ad-free
		// button.
		AdCollider.enabled = !UncleBill.IsRich;
		AdBlockrender.enabled = UncleBill.IsRich;

	}
}
