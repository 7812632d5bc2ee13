/*
 * Handles in-app purchases through OpenIAB on the Google store. InappFtn saves the requested
 * product name in PlayerPrefs and starts the purchase. The success callback reads that saved name
 * back to decide how much cash to credit. Handlers are attached in OnEnable and removed in
 * OnDisable, so a result reaches this script only while it is enabled.
 */
using UnityEngine;
using OnePF;

public class inAppMenu : MonoBehaviour {

	public static bool initiateOnce = true;
	private const string SKU = "sku";
	private AdsManager manager;
	private string currentObjectName ;
	private int  noOfItemPurchased;
	private string Pid;
	public string PublicKey ;

	void Start () {

		manager = AdsManager.SharedObject ();

		print ("initiateOnceValue" + initiateOnce);

		// Map item sku as it is named in android stores
		OpenIAB.mapSku(SKU, OpenIAB_Android.STORE_GOOGLE, SKU);

		// Init OpenIAB with public key

		PublicKey ="YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		// Limits the library to the Google store, uses PublicKey as that store's key, and skips
		// the inventory check during init.
		Options options = new Options ();
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
			options.checkInventory=false;
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE};
		options.availableStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE};
		options.storeKeys = new System.Collections.Generic.Dictionary<string, string> {{ OpenIAB_Android.STORE_GOOGLE, PublicKey}};
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		OpenIAB.init (options);

	}
	void OnEnable() {
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent    += purchaseFailedEvent;
	}


	void OnDisable() {
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent    -= purchaseFailedEvent;
	}

	private Inventory _inventory;
	
	
	private void purchaseSucceededEvent(Purchase purchase) {

		Debug.Log("purchaseSucceededEvent: " + purchase);

		// verify credits from the name saved by InappFtn, not from the purchase argument, so
		// InappFtn must have run first.
		verify();

		query();
	}
	
	private void purchaseFailedEvent(int errorCode, string errorMessage) {

		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}
	public void  query(){
	
		OpenIAB.queryInventory (new string[] { SKU });
	
	}

	void verify() {
		Debug.Log ("verify function");

		// Matching uses Contains on the saved name: a name with "30" gets 30000, otherwise one
		// with "70" gets 70000. The "100" check stands apart, so a name holding both "30" and
		// "100" adds 30000 and then 100000.
		if(PlayerPrefs.GetString("currentlyPurchasedItem").Contains("30")){
			noOfItemPurchased =30000;
			PlayerPrefs.SetInt("cashEarned",PlayerPrefs.GetInt("cashEarned")+noOfItemPurchased);
			PlayerPrefs.Save();
		}
 		else if(PlayerPrefs.GetString("currentlyPurchasedItem").Contains("70")){
			noOfItemPurchased =70000;
			PlayerPrefs.SetInt("cashEarned",PlayerPrefs.GetInt("cashEarned")+noOfItemPurchased);
			PlayerPrefs.Save();
		}
		// Besides the cash, this sets the bundle flag that splash reads on startup to skip its
		// interstitial, and it hides the banner and interstitial at once.
		if(PlayerPrefs.GetString("currentlyPurchasedItem").Contains("100")){

			noOfItemPurchased =100000;
			PlayerPrefs.SetString("bundlePurchased","true");
			manager.HideBanner();
			manager.HideAdmobInterstitial();
			PlayerPrefs.SetInt("cashEarned",PlayerPrefs.GetInt("cashEarned")+noOfItemPurchased);
			PlayerPrefs.Save();
		}
	}

	public void InappFtn(string objectName){
		
		currentObjectName = objectName;

		Debug.Log ("current name "+currentObjectName);
		
		// Saved before the purchase starts so that verify, run from the success callback, can tell
		// which product was bought.
		PlayerPrefs.SetString("currentlyPurchasedItem",currentObjectName);
		PlayerPrefs.Save();
		OpenIAB.purchaseProduct(currentObjectName, string.Empty);
		Pid=currentObjectName;
	
	}
}
