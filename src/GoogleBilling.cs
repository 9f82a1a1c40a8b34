/*
 * Sells currency packs through Android in-app billing. Button methods start a purchase by product
 * id. The static purchase handler credits EarnedVDollar and the unlock flags in PlayerPrefs, then
 * consumes the product so it can be bought again. It also raises buy123, which Update polls to
 * refresh the cash display through this instance's CashManager, since the static handler cannot
 * reach that field.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoogleBilling : MonoBehaviour {
	public CashManager cashManager;

	void Start(){
		// The handlers are static, so every live instance adds them once more and each purchase
		// would be processed that many times.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
		#region Purchase Event
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		#endregion
	}

	void OnDestroy(){
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
	}
	
	
	private static void OnRetriveProductsFinised(BillingResult result) {
		// Removes itself after the first product list arrives, so later retrievals are not handled
		// here.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
	}
	
	private static void OnProductPurchased(BillingResult result){
	
		
		if(result.isSuccess) {
			
			OnProcessingPurchasedProduct(result.purchase);
			
		} else {
			// On failure nothing is credited and buy123 is left unchanged.
			AndroidMessage.Create("Product Purchase Failed", "Try again");
		}
	}
	void Update(){
		// The flag is cleared before VDUpdate runs, so each purchase triggers one refresh.
		if (PlayerPrefs.GetInt ("buy123")==1) {
			PlayerPrefs.SetInt("buy123",0);
			cashManager.VDUpdate();
		}
	}
	
	
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		string productId = purchase.SKU;

		// A product id that matches no case gets no credit and is not consumed, but buy123 is
		// still set below.
		switch (productId) {
		case "2dollar":
			// The credit is added to the stored balance. For example, 20,000 becomes 70,000 for
			// 2dollar.
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+50000);
			AndroidMessage.Create("Congratulations!", "You Have now 50,000 V$ added, now you can use it to unlock things");
			AndroidInAppPurchaseManager.instance.Consume(purchase.SKU);
			break;
		case "3dollar":
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+75000);
			PlayerPrefs.SetInt("noAds",1);
			AndroidMessage.Create("Congratulations!", "You Have now 75,000 V$ added, now you can use it to unlock things + NoAds");
			AndroidInAppPurchaseManager.instance.Consume(purchase.SKU);
			break;
		case "4dollar":
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+100000);
			PlayerPrefs.SetInt("noAds",1);
			PlayerPrefs.SetInt("UnRepair",1);
			AndroidMessage.Create("Congratulations!", "You Have now 100,000 V$ added, now you can use it to unlock things + NoAds");
			AndroidInAppPurchaseManager.instance.Consume(purchase.SKU);
			break;
		case "5dollar":
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+150000);
			PlayerPrefs.SetInt("noAds",1);
			PlayerPrefs.SetInt("UnFuel",1);
			AndroidMessage.Create("Congratulations!", "You Have now 150,000 V$ added, now you can use it to unlock things + Unlimited Fuel");
			AndroidInAppPurchaseManager.instance.Consume(purchase.SKU);
			break;
		case "buyoffer":
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+500000);
			PlayerPrefs.SetInt("noAds",1);
			PlayerPrefs.SetInt("UnFuel",1);
			PlayerPrefs.SetInt("UnRepair",1);
			AndroidMessage.Create("Congratulations!", "You Have now 500,000 V$ added, now you can use it to unlock things + Unlimited Fuel + NoAds");
			AndroidInAppPurchaseManager.instance.Consume(purchase.SKU);
			break;
		}
		PlayerPrefs.SetInt ("buy123",1);
	}

	public void BuyOffer(){
		AndroidInAppPurchaseManager.instance.purchase ("buyoffer");
	}
	
	public void Dollar_2(){
		AndroidInAppPurchaseManager.instance.purchase ("2dollar");
	}
	
	
	public void Dollar_3(){
		AndroidInAppPurchaseManager.instance.purchase ("3dollar");
	}
	
	
	public void Dollar_4(){
		AndroidInAppPurchaseManager.instance.purchase ("4dollar");
	}
	
	
	public void Dollar_5(){
		AndroidInAppPurchaseManager.instance.purchase ("5dollar");
	}
}
