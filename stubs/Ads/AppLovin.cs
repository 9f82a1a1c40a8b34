// Stand-in for the AppLovin ad SDK: interstitials and rewarded ads are made ready, shown and
// used up, and events reach the listener object by name. No ad is shown.
using UnityEngine;

public static class AppLovin
{
	/// <summary>Whether the ad network has ads to give; a test may set it false.</summary>
	public static bool available = true;
	public static bool initialized;
	public static int interstitialsShown, rewardedShown;
	static bool interstitialReady, rewardedReady;
	static string listener;

	static AppLovin() => Host.Resets += () =>
	{
		available = true;
		initialized = interstitialReady = rewardedReady = false;
		interstitialsShown = rewardedShown = 0;
		listener = null;
	};

	public static void InitializeSdk() => initialized = true;
	public static void PreloadInterstitial() => interstitialReady = available;
	public static bool HasPreloadedInterstitial() => interstitialReady;

	public static void ShowInterstitial()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		interstitialsShown++;
	}

	public static void SetUnityAdListener(string objectName) => listener = objectName;

	public static void LoadRewardedInterstitial()
	{
		rewardedReady = available;
		Send(available ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
	}

	public static bool IsIncentInterstitialReady() => rewardedReady;

	public static void ShowRewardedInterstitial()
	{
		if (!rewardedReady) return;
		rewardedReady = false;
		rewardedShown++;
		Send("REWARDAPPROVEDINFO");
		Send("HIDDENREWARDED");
	}

	static void Send(string ev)
	{
		if (listener != null) GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);
	}
}
