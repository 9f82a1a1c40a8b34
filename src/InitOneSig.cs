/*
 * Registers the device for push notifications and listens for them. When the daily-reward message
 * arrives, it shows the bonus panel, credits a random amount to EarnedVDollar and refreshes the
 * cash display. All three handlers are subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InitOneSig : MonoBehaviour {
	public GameObject dailyBonus;
	public CashManager cashManager;
	int dailyReward;
	public Text DailyBonusAmount;

	void  Start (){
		GoogleCloudMessageService.ActionCMDRegistrationResult += HandleActionCMDRegistrationResult;

		GoogleCloudMessageService.ActionCouldMessageLoaded += OnMessageLoaded;
		
		
		//Registrting device for the push notifications
		
		GoogleCloudMessageService.instance.RgisterDevice ();
		
		GoogleCloudMessageService.ActionGameThriveNotificationReceived += HandleNotification;
		
		
		//Initing push notifications system
		GoogleCloudMessageService.instance.InitPushNotifications ();
		// Start One Singnal Listener...
		GoogleCloudMessageService.instance.InitOneSignalNotifications ();
		
		
	}

	void OnDestroy (){
		GoogleCloudMessageService.ActionCMDRegistrationResult -= HandleActionCMDRegistrationResult;
		GoogleCloudMessageService.ActionCouldMessageLoaded -= OnMessageLoaded;
		GoogleCloudMessageService.ActionGameThriveNotificationReceived -= HandleNotification;
	}

	private void LoadLastMessage() {
		GoogleCloudMessageService.instance.LoadLastMessage ();
	}

	//--------------------------------------
	//  Event Handlers
	//--------------------------------------
	
	void HandleActionCMDRegistrationResult (GP_GCM_RegistrationResult res){
	}
	
	void OnNotificationIdLoaded(int notificationid) {
	}
	void OnMessageLoaded (string msg) {
	}
	
	//One Singal Notifications Handler
	void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)   {
		// Only a notification with exactly this text grants the reward; any other message is
		// ignored.
		if (message == "Your todays reward is ready" ) {
			PlayerPrefs.SetInt("OppoMsg",1);
			dailyBonus.SetActive(true);
			// The reward is rounded down to a whole hundred. Random.Range returns a float from 500
			// to 1500 and the cast truncates it, so 1234.7 becomes 1234. Subtracting 1234 % 100
			// then leaves 1200.
			dailyReward=(int)Random.Range(500f,1500f);
			dailyReward-=dailyReward%100;
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+dailyReward);
			DailyBonusAmount.text=dailyReward.ToString();
			cashManager.VDUpdate();
		}
	}
}
