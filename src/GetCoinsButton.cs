/*
 * Rewarded-ad button handlers. Each Show method saves a code under Damagecall (1 from
 * ShowAdDamage, 2 ShowAdFuel, 3 ShowHint, 4 ShowRDAds), then shows an AppLovin rewarded
 * interstitial if one is ready, else a Unity Ads rewardedVideo, else an Android message. The
 * reward comes later, in onAppLovinEventReceived or HandleShowResult, which both read the code and
 * then set it to 100 so one request cannot pay out twice. Fuel rewards go to sceneManager in
 * Scene4CarShop and to the scene's FuelDamage elsewhere.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[RequireComponent(typeof(Button))]
public class GetCoinsButton : MonoBehaviour
{
  public string zoneID;
  private Button _button;
  public float rewardCooldown;
  private static DateTime _rewardCooldownTime;
  public Scene4LevelManager sceneManager;
  public FuelDamage FuelDamageSM;
  public CashManager cashManager;
  public GameObject arrow1;
  public GameObject arrow2;

  void Start()
  {
    // Initialises the SDK, registers AddGo as the ad listener and preloads a first rewarded ad so
    // one can be ready on the first tap.
    AppLovin.InitializeSdk();
    AppLovin.SetUnityAdListener("AddGo");
    AppLovin.LoadRewardedInterstitial();

    _button = GetComponent<Button>();

		// In the car shop the fuel bar at this path is not looked up; fuel rewards there go
		// through sceneManager instead.
		if(Application.loadedLevelName!="Scene4CarShop")
		{
			FuelDamageSM = GameObject.Find("Canvas (1)/FuelDamageBar/fuelDamage").GetComponent<FuelDamage>();
		}
  }

  public void ShowAdDamage()
  {
		// The code is saved before showing because the reward callback arrives later and needs to
		// know which reward to grant.
		PlayerPrefs.SetInt("Damagecall", 1);
	  if (AppLovin.IsIncentInterstitialReady())
	  {
		  AppLovin.ShowRewardedInterstitial();
		  // Loads the next rewarded ad right after showing so a later request can find one ready.
		  AppLovin.LoadRewardedInterstitial();
	  
	  } 
	  else if (Advertisement.IsReady("rewardedVideo")) {
		  var options = new ShowOptions {resultCallback = HandleShowResult};
		  Advertisement.Show("rewardedVideo", options);
	  }
	  else
	  {
		  AndroidMessage.Create("Car Simulator", "No Ads available, Please check your internet connection or try later");
	  }
  }
  
  public void ShowAdFuel()
  {
		PlayerPrefs.SetInt("Damagecall", 2);
	  if (AppLovin.IsIncentInterstitialReady())
	  {
		  AppLovin.ShowRewardedInterstitial();
		  AppLovin.LoadRewardedInterstitial();
	  
	  } 
	  else if (Advertisement.IsReady("rewardedVideo")) {
		  var options = new ShowOptions {resultCallback = HandleShowResult};
		  Advertisement.Show("rewardedVideo", options);
	  }
	  else
	  {
		  AndroidMessage.Create("Car Simulator", "No Ads available, Please check your internet connection or try later");
	  }
  }

	public void ShowHint()
	{
		PlayerPrefs.SetInt("Damagecall", 3);
		if (AppLovin.IsIncentInterstitialReady())
		{
			AppLovin.ShowRewardedInterstitial();
			AppLovin.LoadRewardedInterstitial();

		} 
		else if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			AndroidMessage.Create("Car Simulator", "No Ads available, Please check your internet connection or try later");
		}
	}

	public void ShowRDAds()
	{
		PlayerPrefs.SetInt("Damagecall", 4);
		if (AppLovin.IsIncentInterstitialReady())
		{
			AppLovin.ShowRewardedInterstitial();
			AppLovin.LoadRewardedInterstitial();

		} 
		else if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			AndroidMessage.Create("Car Simulator", "No Ads available, Please check your internet connection or try later");
		}
	}

  void onAppLovinEventReceived(string ev)
  {
	  

    // Only an approved-reward event pays out; events are matched by substring of the event string.
    if(ev.Contains("REWARDAPPROVEDINFO"))
    {
			if(PlayerPrefs.GetInt("Damagecall") == 1)
			{
				// Code 1 only clears the request; no reward is applied here.
				PlayerPrefs.SetInt("Damagecall", 100);
			}
	    else if(PlayerPrefs.GetInt("Damagecall") == 2)
	    {
		    PlayerPrefs.SetInt("Damagecall", 100);
		    if (Application.loadedLevelName == "Scene4CarShop")
		    {
			    sceneManager.RefillUsingADs();
		    }
		    else
		    {
			    FuelDamageSM.RefillUsingADs();
		    }
	    }
			else if(PlayerPrefs.GetInt("Damagecall") == 3)
			{
				arrow1.SetActive(true);
				arrow2.SetActive(true);
				PlayerPrefs.SetInt("Damagecall", 100);
			}
			else if(PlayerPrefs.GetInt("Damagecall") == 4)
			{
				// Code 4 adds a fixed 500 V$, e.g. 1200 becomes 1700, then refreshes the HUD.
				PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+500);
				PlayerPrefs.SetInt("Damagecall", 100);
				cashManager.VDUpdate();
			}
		
    }
    else if(ev.Contains("LOADEDREWARDED"))
    {
	 
    }
    else if(ev.Contains("LOADREWARDEDFAILED"))
    {
    
    }
    else if(ev.Contains("HIDDENREWARDED"))
    {
			  // After the ad is closed another one is preloaded.
			  AppLovin.LoadRewardedInterstitial();
    }
  }

	void HandleShowResult(ShowResult result) {
		// Mirrors the AppLovin reward branch for Unity Ads; only a finished view grants, while
		// Skipped or Failed just log and leave Damagecall at the request's code.
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			if(PlayerPrefs.GetInt("Damagecall") == 1)
			{
				PlayerPrefs.SetInt("Damagecall", 100);
			}
			else if(PlayerPrefs.GetInt("Damagecall") == 2)
			{
				PlayerPrefs.SetInt("Damagecall", 100);
				if (Application.loadedLevelName == "Scene4CarShop")
				{
					sceneManager.RefillUsingADs();
				}
				else
				{
					FuelDamageSM.RefillUsingADs();
				}
			}
			else if(PlayerPrefs.GetInt("Damagecall") == 3)
			{
				arrow1.SetActive(true);
				arrow2.SetActive(true);
				PlayerPrefs.SetInt("Damagecall", 100);
			}
			else if(PlayerPrefs.GetInt("Damagecall") == 4)
			{
				PlayerPrefs.SetInt("EarnedVDollar", PlayerPrefs.GetInt("EarnedVDollar")+500);
				PlayerPrefs.SetInt("Damagecall", 100);
				cashManager.VDUpdate();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
