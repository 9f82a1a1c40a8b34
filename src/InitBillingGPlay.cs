using UnityEngine;

public class InitBillingGPlay : MonoBehaviour {
	public FadeOut fadeOut;

	void  Start (){

		//Listen for connection result event
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		
		//Calling connect method
		GooglePlayConnection.Instance.connect();
		
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += ActionBillingSetupFinished;
		
		AndroidInAppPurchaseManager.instance.loadStore ();
		Invoke ("strtaFadeOut", 3f);
		
	}
	
	
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
	}

	void strtaFadeOut(){
		fadeOut.fadeOutMethod ();
	}

	private void ActionBillingSetupFinished(BillingResult res){
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= ActionBillingSetupFinished;
	}
}
