// Stand-in for the OpenIAB store SDK: no store is reached, and every purchase is answered unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Purchase
	{
	}

	public class Inventory
	{
	}

	public class Options
	{
		public int checkInventoryTimeoutMs, discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string [] prefferedStoreNames, availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "google";
	}

	public static class OpenIABEventManager
	{
		public static Action<Purchase> purchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
	}

	public static class OpenIAB
	{
		public static void mapSku (string sku, string storeName, string storeSku) => Debug.Log ("OpenIAB: " + sku + " mapped in " + storeName);
		public static void init (Options options) => Debug.Log ("OpenIAB: init, stores " + string.Join (",", options.availableStoreNames));
		public static void queryInventory (string [] skus) => Debug.Log ("OpenIAB: inventory queried");

		public static void purchaseProduct (string sku, string developerPayload)
		{
			Debug.Log ("OpenIAB: purchase of " + sku);
			// The failure is raised at once, inside the call, whereas the real SDK answers later
			// through the store's callbacks.
			OpenIABEventManager.purchaseFailedEvent?.Invoke (1, "not paid: the store stand-in takes no payment");
		}
	}
}
