using UnityEngine;
using Xunit;

public class StartTests : Kit
{
	static void FirstScene() => Host.Scene("Scene0Init", () =>
	{
		var go = new GameObject("Init");
		go.AddComponent<Scene0Init>();
		go.AddComponent<WaitNLoad>();
	});

	[Fact]
	public void FirstLaunchWritesDefaultsKeepsProgressAndLoadsTheSplash()
	{
		FirstScene();
		Host.Load("Scene0Init");
		Host.Frame();
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal("0999999999999999999999", PlayerPrefs.GetString("StarLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundON"));
		Assert.Equal(2, PlayerPrefs.GetInt("rated"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetAds"));
		foreach (var key in new[] { "xP", "CarUnlock0", "CarUnlock11", "rateUs", "countStar", "WinTotal", "LevelComp", "CarUnlockAchiv", "noAds", "UnRepair", "UnFuel" })
			Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key);

		PlayerPrefs.SetInt("EarnedVDollar", 650);
		PlayerPrefs.SetInt("GetAds", 0);
		Relaunch();
		FirstScene();
		Host.Load("Scene0Init");
		Host.Run(0.95f);
		Assert.Equal(650, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetAds"));
		Assert.Equal("Scene0Init", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Scene1Splash", Application.loadedLevelName);
	}
}
