/*
 * Connects to Google Play services and loads the billing store at startup. The fade-out starts
 * after a fixed 3 seconds, whether or not either call has finished. The connection handler does
 * nothing, and the setup handler only unsubscribes itself.
 */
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
		Invoke ("startFadeOut", 3f);
		
	}
	
	
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
	}

	void startFadeOut(){
		fadeOut.fadeOutMethod ();
	}

	private void ActionBillingSetupFinished(BillingResult res){
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= ActionBillingSetupFinished;
	}
}
