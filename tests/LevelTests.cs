using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : LevelKit
{
	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)]
	[InlineData(8)] [InlineData(9)] [InlineData(10)] [InlineData(11)] [InlineData(12)] [InlineData(13)] [InlineData(14)]
	[InlineData(15)] [InlineData(16)] [InlineData(17)] [InlineData(18)] [InlineData(19)] [InlineData(20)] [InlineData(21)]
	public void EachLevelIsWonThroughItsFinishAndShowsItsStars(int n)
	{
		StartLevel(n);
		Assert.Equal("FuelPP" + (CarFor[n][4] - '1'), PlayerPrefs.GetString("FuelPP"));
		Assert.False(Active("myplayer/White_glow"));
		Collected(3);
		Finish(n);
		Host.Frame();
		AssertWon(n, 3, 10);
		Assert.Equal("", Shown("starTxt"));
		foreach (var (wait, shown) in new[] { (1f, "★ ☆ ☆"), (0.5f, "★ ★ ☆"), (0.5f, "★ ★ ★") })
		{
			Host.Run(wait - 0.05f);
			Assert.NotEqual(shown, Shown("starTxt"));
			Host.Run(0.05f);
			Assert.Equal(shown, Shown("starTxt"));
		}
		Assert.True(Active("StarParticle1") && Active("StarParticle2") && Active("StarParticle3"));
	}

	[Fact]
	public void Level1CopHoldingTheCarForTwoSecondsBustsIt()
	{
		StartLevel(1);
		Find<copInstantiation>("copInstantiation").spawnCop();
		Host.Frame();
		var cop = Find<BoxCollider>("copCar/MainBody");
		Host.Collide(Find<BoxCollider>("myplayer/MainBody"), cop, new Vector3(0f, 0f, 10f), new Vector3(1f, 0f, 2f));
		Host.Run(2.05f);
		Assert.True(Level<Level1>().copBusted);
		Assert.Equal("\"Busted\"", Shown("LostTxt"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.True(Active("lossUI"));
	}
}
