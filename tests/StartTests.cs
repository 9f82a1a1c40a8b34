/*
 * Checks the init scene's startup: a first launch writes default preferences, while a relaunch
 * keeps stored progress but sets GetAds back to 1. The splash scene loads only after about one
 * second.
 */
using UnityEngine;
using Xunit;

public class StartTests : Kit
{
	[Fact]
	public void FirstLaunchWritesDefaultsKeepsProgressAndLoadsTheSplash()
	{
		Open("Scene0Init");
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal("0999999999999999999999", PlayerPrefs.GetString("StarLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundON"));
		Assert.Equal(2, PlayerPrefs.GetInt("rated"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetAds"));
		var zeros = new[] { "xP", "CarUnlock0", "CarUnlock11", "rateUs", "countStar", "WinTotal", "LevelComp", "CarUnlockAchiv", "noAds", "UnRepair", "UnFuel" };
		foreach (var key in zeros)
			Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key);

		// Changing these two values before relaunching shows which values are kept and which are
		// rewritten.
		PlayerPrefs.SetInt("EarnedVDollar", 650);
		PlayerPrefs.SetInt("GetAds", 0);
		Relaunch();
		Open("Scene0Init");
		Host.Run(0.9f);
		Assert.Equal(650, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetAds"));
		// After 0.9 seconds the init scene is still loaded; one more 0.1 second step (1.0 in
		// total) brings in the splash scene.
		Assert.Equal("Scene0Init", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Scene1Splash", Application.loadedLevelName);
	}
}
