using UnityEngine;
using Xunit;

/// <summary>Plays a level as the scene would: the chosen car, frames, zones the car drives into.</summary>
public abstract class LevelKit : Kit
{
	public static readonly string[] CarFor = { "", "Car_1", "Car_1", "Car_1", "Car_1", "Car_2", "Car_3", "Car_3", "Car_3", "Car_3", "Car_2",
		"Car_4", "Car_4", "Car_4", "Car_4", "Car_5", "Car_6", "Car_6", "Car_6", "Car_6", "Car_5", "Car_7" };

	protected static bool Race(int n) => n % 5 == 0;

	/// <summary>Level n open and the ones after it locked, then the level loaded with its car.</summary>
	protected static void StartLevel(int n, string car = null)
	{
		PlayerPrefs.SetString("carChoice", car ?? CarFor[n]);
		PlayerPrefs.SetString("StarLevel", new string('0', n) + new string('9', 22 - n));
		Open("Level" + n);
	}

	/// <summary>Drives into the finish: the WinTrigger, or the race's WinLost trigger after the countdown.</summary>
	protected static void Finish(int n)
	{
		if (Race(n)) Host.Run(3.3f);
		Scenes.Touch(Race(n) ? "WinLost" : "WinTrigger");
	}

	protected static T Level<T>() where T : Component => Object.FindObjectsOfType<T>()[0];

	/// <summary>Stars collected in this run, as the Star pickups count them.</summary>
	protected static void Collected(int stars) => PlayerPrefs.SetInt("starHit", stars);

	protected static void AssertWon(int n, int stars, int xp)
	{
		Assert.Equal(500, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(1, PlayerPrefs.GetInt("WinTotal"));
		Assert.Equal(xp, PlayerPrefs.GetInt("xP"));
		Assert.Equal(xp.ToString(), Shown("xpGainTxt"));
		var saved = PlayerPrefs.GetString("StarLevel");
		Assert.Equal((char)('0' + stars), saved[n - 1]);
		if (n < 22) Assert.Equal('0', saved[n]);
		Assert.True(Active("wonUI"));
		Assert.False(Active("myplayer"));
	}
}
