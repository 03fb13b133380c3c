// Stand-in for the maker's shop item: a store product and the wallet items it gives
namespace PriveLio.Store
{
	public class ShopItem
	{
		public class Package
		{
			public string itemId;
			public int count;

			public Package(string itemId, int count)
			{
				this.itemId = itemId;
				this.count = count;
			}
		}

		public string id;
		public string priceID;
		public bool consumable;
		public Package[] rewards;

		public ShopItem(string id, bool consumable, string itemId, int count)
		{
			this.id = id;
			priceID = id;
			this.consumable = consumable;
			rewards = new[] { new Package(itemId, count) };
		}

		public string GetPriceID()
		{
			return priceID;
		}
	}
}
