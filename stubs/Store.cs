// Stand-in for the Soomla in-app store, not the store: no billing is reached, so nothing is owned
// and the balance is 0 until a test's own call gives an item or sets a balance.
using System.Collections.Generic;

namespace Soomla
{
	public static class StoreInventory
	{
		static readonly HashSet<string> owned = new HashSet<string>();
		public static bool NonConsumableItemExists(string itemId) { return owned.Contains(itemId); }
		public static void GiveItem(string itemId, int amount) { owned.Add(itemId); }
		public static void TakeItem(string itemId, int amount) { owned.Remove(itemId); }
	}
}

namespace Soomla.PrineviaStore
{
	public static class PrineviaLocalStoreInfo
	{
		public static int CurrencyBalance { get; set; }
	}
}
