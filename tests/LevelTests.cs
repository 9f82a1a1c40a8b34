/*
 * Level behaviour shared across missions is checked here: each level's win and star reveal, the
 * cop bust, race countdowns and rival finishes, rock falls, saved checkpoints, cash and star
 * pickups, fuel drain and refuelling, the StarLevel record, single win-or-loss settlement,
 * flipping over and the result buttons. Tests start a level through LevelKit, advance simulated
 * time and read PlayerPrefs and UI text. Drive plays the pedal by calling VerticleFuelBar once per
 * frame, which is what drains the tank in the fuel checks.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : LevelKit
{
	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)]
	[InlineData(8)] [InlineData(9)] [InlineData(10)] [InlineData(11)] [InlineData(12)] [InlineData(13)] [InlineData(14)]
	[InlineData(15)] [InlineData(16)] [InlineData(17)] [InlineData(18)] [InlineData(19)] [InlineData(20)] [InlineData(21)]
	public void EachLevelIsWonThroughItsFinishAndShowsItsStars(int n)
	{
		StartLevel(n, n == 21 ? "Car_1" : null);
		// The saved FuelPP value names the car's own fuel slot: the fifth character of the car
		// name minus '1', so Car_3 maps to FuelPP2.
		Assert.Equal("FuelPP" + (CarFor[n][4] - '1'), PlayerPrefs.GetString("FuelPP"));
		Assert.False(Active("myplayer/White_glow"));
		Collected(3);
		Finish(n);
		Host.Frame();
		AssertWon(n, 3, 10);
		// The star text starts empty; one star appears at 1 s and each further star 0.5 s later,
		// and every step is checked 0.05 s early and then on time.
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
	public void Level1CopHoldingTheCarForTwoSecondsBustsItAndAShorterContactDoesNot()
	{
		StartLevel(1);
		Find<copInstantiation>("copInstantiation").spawnCop();
		Host.Frames(21);
		var car = Find<BoxCollider>("myplayer/MainBody");
		var cop = Find<BoxCollider>("copCar/MainBody");
		// Contact lasting 1.9 s followed by separation neither busts the car nor loses; a fresh
		// contact held 2.05 s sets copBusted, shows "Busted" and pays 50.
		Host.Collide(car, cop, new Vector3(0f, 0f, 10f), new Vector3(1f, 0f, 2f));
		Host.Run(1.9f);
		Host.Separate(car, cop);
		Host.Run(1f);
		Assert.False(Level<Level1>().copBusted || Active("lossUI"));
		Host.Collide(car, cop, new Vector3(0f, 0f, 10f), new Vector3(1f, 0f, 2f));
		Host.Run(2.05f);
		Assert.True(Level<Level1>().copBusted);
		Assert.Equal("\"Busted\"", Shown("LostTxt"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.True(Active("lossUI"));
	}
}

public class LevelPartsTests : LevelKit
{
	[Theory]
	[InlineData(5)] [InlineData(10)] [InlineData(15)] [InlineData(20)]
	public void RaceCountsDownStartsTheRivalAndLosesWhenTheRivalFinishesFirst(int n)
	{
		StartLevel(n);
		var rival = GameObject.Find("aiplayer");
		// The countdown shows 3, then 2, 1 and GO about a second apart, with the rival's
		// VehicleRandomInput off until GO, and 0.2 s later the timer clears and CarControl shows.
		Assert.Equal("3", Shown("Timer"));
		Assert.False(rival.GetComponent<VehicleRandomInput>().enabled);
		foreach (var shown in new[] { "2", "1", "GO" })
		{
			Host.Run(1.02f);
			Assert.Equal(shown, Shown("Timer"));
		}
		Assert.True(rival.GetComponent<VehicleRandomInput>().enabled);
		Host.Run(0.2f);
		Assert.Equal("", Shown("Timer"));
		Assert.True(Active("CarControl"));
		// The rival reaching WinLost first decides the race, so the player's own touch afterwards
		// still loses: 50 paid, WinTotal left at 0, and both cars deactivated.
		Host.Trigger(Find<BoxCollider>("aiplayer/MainBody"), Find<BoxCollider>("WinLost"));
		Scenes.Touch("WinLost");
		Host.Frame();
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(0, PlayerPrefs.GetInt("WinTotal"));
		Assert.True(Active("lossUI"));
		Assert.False(Active("aiplayer") || Active("myplayer"));
	}

	[Theory]
	[InlineData(5)] [InlineData(10)] [InlineData(15)] [InlineData(20)]
	public void OnlyThePlayersCarLosesTheRaceForStayingUpsideDown(int n)
	{
		StartLevel(n);
		// 3.3 s clears the countdown; a rival flipped for 2.2 s costs nothing, while the player's
		// car flipped for 2.05 s loses.
		Host.Run(3.3f);
		GameObject.Find("aiplayer").transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		Host.Run(2.2f);
		Assert.False(Active("lossUI"));
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedVDollar"));
		GameObject.Find("myplayer").transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		Host.Run(2.05f);
		Assert.True(Active("lossUI"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
	}

	[Theory]
	[InlineData(6)] [InlineData(8)]
	public void RockFallTriggersDropARockOnce(int n)
	{
		StartLevel(n);
		Scenes.Add<BoxCollider>("RockFallTrigger (1)");
		Scenes.Touch("RockFallTrigger (1)");
		Host.Frame();
		Assert.False(Active("RockFallTrigger (1)"));
		// The trigger deactivates itself on first touch, so exactly one clone whose name starts
		// with Rock spawns, placed at RockSpawn2.
		var rock = Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)") && t.name.StartsWith("Rock"));
		Assert.Equal(Find<Transform>("RockSpawn2").position, rock.position);
	}

	[Theory]
	[InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(11)] [InlineData(12)] [InlineData(14)] [InlineData(18)]
	public void CheckpointIsSavedSpawnsTheCarThereAndResetMisClearsIt(int n)
	{
		StartLevel(n);
		Assert.Equal(new Vector3(10f, 0f, 0f), GameObject.Find("myplayer").transform.position);
		Assert.False(Active("resetBtn"));
		Scenes.Add<BoxCollider>("Pos1Trigger");
		Scenes.Touch("Pos1Trigger");
		Assert.Equal(1, PlayerPrefs.GetInt("Level" + n + "Pos"));
		// Restart is sent by message and the reload takes two frames; with Level{n}Pos at 1 the
		// car spawns at (20, 0, 0) instead of (10, 0, 0) and resetBtn shows.
		GameObject.Find("Level" + n).SendMessage("Restart");
		Host.Frames(2);
		Assert.Equal(new Vector3(20f, 0f, 0f), GameObject.Find("myplayer").transform.position);
		Assert.True(Active("resetBtn"));
		// ResetMis sets the saved position back to 0, so the reloaded car returns to (10, 0, 0).
		GameObject.Find("Level" + n).SendMessage("ResetMis");
		Host.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("Level" + n + "Pos"));
		Assert.Equal(new Vector3(10f, 0f, 0f), GameObject.Find("myplayer").transform.position);
	}

	[Fact]
	public void Level9HeadlightsToggle()
	{
		StartLevel(9);
		Level<Level9>().lightGlow();
		Assert.True(Active("myplayer/White_glow"));
		Level<Level9>().lightGlow();
		Assert.False(Active("myplayer/White_glow"));
	}

	[Fact]
	public void CashPaysThePlayerAndHidesForAMinuteAfterAnyTouchAndAStarCountsAndGoes()
	{
		StartLevel(1);
		PlayerPrefs.SetInt("EarnedVDollar", 100);
		Scenes.Touch("Cash");
		// Cash adds 50 to both EarnedVDollar and CollVD, 100 becoming 150, then disables its
		// collider and renderer so a second touch pays nothing.
		Assert.Equal((150, 50), (PlayerPrefs.GetInt("EarnedVDollar"), PlayerPrefs.GetInt("CollVD")));
		Assert.Equal("V$: 150", Shown("CashManager/VDText"));
		Assert.True(Find<ParticleSystem>("CashParticles").isPlaying && Find<AudioSource>("CashSound").isPlaying);
		var cash = Find<BoxCollider>("Cash");
		Assert.False(cash.enabled || cash.GetComponent<MeshRenderer>().enabled);
		Scenes.Touch("Cash");
		Assert.Equal(150, PlayerPrefs.GetInt("EarnedVDollar"));
		// The cash stays hidden for 60 s: still off at 59.9 s, back at 60.1 s; any later trigger
		// contact, even from LostTrigger, hides it again without paying.
		Host.Run(59.9f);
		Assert.False(cash.enabled);
		Host.Run(0.2f);
		Assert.True(cash.enabled && cash.GetComponent<MeshRenderer>().enabled);
		Host.Trigger(Find<BoxCollider>("LostTrigger"), cash);
		Assert.False(cash.enabled);
		Assert.Equal(150, PlayerPrefs.GetInt("EarnedVDollar"));

		Scenes.Touch("Star");
		Assert.Equal(1, PlayerPrefs.GetInt("starHit"));
		Assert.Equal("★ ☆ ☆", Shown("StarCount"));
		Assert.True(Find<ParticleSystem>("StarParticles").isPlaying);
		// The star hides within 0.3 s, while the StarCount label's scale returns to one by 2.3 s.
		Host.Run(0.3f);
		Assert.False(Active("Star"));
		Assert.NotEqual(Vector3.one, Find<Transform>("StarCount").localScale);
		Host.Run(2f);
		Assert.Equal(Vector3.one, Find<Transform>("StarCount").localScale);
	}

	/// <summary>The pedal, played by the host: VerticleFuelBar each frame while driving.</summary>
	static void Drive(float seconds)
	{
		var bar = Find<VehicleFuelBar>("FuelBar");
		// The loop runs while Time.time is below an end set 1 ms short, so a span landing exactly
		// on a frame boundary ends there instead of taking one frame more.
		for (float end = Time.time + seconds - 0.001f; Time.time < end;)
		{
			bar.VerticleFuelBar();
			Host.Frame();
		}
	}

	[Fact]
	public void FuelLastsThreeMinutesIsSavedAndUnlimitedFuelStopsTheDrain()
	{
		StartLevel(1);
		Drive(90f);
		// Ninety seconds of driving half-empties the tank, so a full tank lasts 180 s; the fill is
		// saved under FuelPP0, Car_1's slot.
		Assert.InRange(Find<Image>("FuelBar").fillAmount, 0.49f, 0.51f);
		Assert.Equal(Find<Image>("FuelBar").fillAmount, PlayerPrefs.GetFloat("FuelPP0"));
		var bar = Find<VehicleFuelBar>("FuelBar");
		// 60 × 42 = 2520 HoldFuelbar calls lower the saved fuel by about 0.1, from 0.5 to 0.4;
		// with UnFuel at 1 the pedal then drains nothing.
		for (int i = 0; i < 60 * 42; i++) bar.HoldFuelbar();
		Assert.InRange(PlayerPrefs.GetFloat("FuelPP0"), 0.39f, 0.41f);
		PlayerPrefs.SetInt("UnFuel", 1);
		var left = PlayerPrefs.GetFloat("FuelPP0");
		Drive(10f);
		Assert.Equal(left, PlayerPrefs.GetFloat("FuelPP0"));
		Assert.Equal(1, PlayerPrefs.GetInt("OutOfFuel"));
	}

	[Fact]
	public void RefuellingInALevelPricesTheFuelBurntAndFillsTheTankTheCarDrains()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 1000);
		StartLevel(7);
		Drive(37f);
		var fuel = Find<FuelDamage>("Canvas (1)/FuelDamageBar/fuelDamage");
		fuel.RefillUI();
		// Level 7's car uses FuelPP2; 37 s burns 37/180 of the tank, and at 250 V$ per full tank
		// (the shop's 125 for half) that is 51.4, shown as 51, leaving 1000 − 51 = 949.
		Assert.Equal("51 V$:", Shown("fuelDamage/RefillPopUp/FuelAmount"));
		fuel.RefillUsingVD();
		Assert.Equal("V$: 949", Shown("CashManager/VDText"));
		Assert.False(Active("fuelDamage/RefillPopUp"));
		Drive(1f);
		Assert.InRange(PlayerPrefs.GetFloat("FuelPP2"), 0.99f, 1f);
		Drive(36f);
		Find<GetCoinsButton>("AddGo").ShowAdFuel();
		Drive(1f);
		Assert.InRange(PlayerPrefs.GetFloat("FuelPP2"), 0.99f, 1f);
	}

	[Fact]
	public void AnEmptyTankEndsTheLevelOutOfFuel()
	{
		// 0.002 of a 180 s tank is 0.36 s of driving, so one second empties it.
		PlayerPrefs.SetFloat("FuelPP0", 0.002f);
		StartLevel(1);
		GameObject.Find("myplayer").GetComponent<HitAndRun>().slowMotionON = true;
		Time.timeScale = 1f / 30f;
		Time.fixedDeltaTime /= 30f;
		Drive(1f);
		// Running out ends slow motion, restoring timeScale 1 and fixedDeltaTime 0.02, and shows
		// the out-of-fuel message and the loss.
		Assert.Equal((1f, 0.02f), (Time.timeScale, Time.fixedDeltaTime));
		Assert.Equal(0, PlayerPrefs.GetInt("OutOfFuel"));
		Assert.Equal(("Out of Fuel", "Please Refill from Garage"), AndroidMessage.shown.Single());
		Assert.Equal("\"Out of Fuel. Please Refill from Garage\"", Shown("LostTxt"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.True(Active("lossUI"));
	}

	[Fact]
	public void FewerStarsKeepTheBestDigitAndAZeroStarWinStillOpensTheNextLevel()
	{
		PlayerPrefs.SetString("carChoice", "Car_1");
		// StarLevel keeps one digit per level, with 9 marking a locked level; winning Level2 with
		// no stars keeps its digit at 0 and writes 0 into the third place, opening Level3, while
		// xP goes from 0 to 1. A one-star Level1 win then keeps the better 2 and raises xP to 4.
		PlayerPrefs.SetString("StarLevel", "2099999999999999999999");
		Open("Level2");
		Scenes.Touch("WinTrigger");
		Host.Frame();
		Assert.Equal("2009999999999999999999", PlayerPrefs.GetString("StarLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("xP"));
		Open("Level1");
		Collected(1);
		Scenes.Touch("WinTrigger");
		Host.Frame();
		Assert.Equal("2009999999999999999999", PlayerPrefs.GetString("StarLevel"));
		Assert.Equal(4, PlayerPrefs.GetInt("xP"));
	}

	[Fact]
	public void WinOrLossCountsOnceAndTheLossSaysWhy()
	{
		StartLevel(3);
		// After the first win, a LostTrigger touch and a second WinTrigger touch change nothing:
		// one payout of 500, one WinTotal, no loss screen.
		Scenes.Touch("WinTrigger");
		Scenes.Touch("LostTrigger");
		Scenes.Touch("WinTrigger");
		Host.Frame();
		Assert.Equal((500, 1), (PlayerPrefs.GetInt("EarnedVDollar"), PlayerPrefs.GetInt("WinTotal")));
		Assert.False(Active("lossUI"));

		PlayerPrefs.SetInt("EarnedVDollar", 0);
		StartLevel(3);
		// FullyDamage set to 0 after start makes the loss name the damage; the later win is
		// ignored, so WinTotal stays at the 1 from the first run.
		PlayerPrefs.SetInt("FullyDamage", 0);
		Scenes.Touch("LostTrigger");
		Scenes.Touch("WinTrigger");
		Host.Frame();
		Assert.Equal((50, 1), (PlayerPrefs.GetInt("EarnedVDollar"), PlayerPrefs.GetInt("WinTotal")));
		Assert.Equal("\"Fully Damage. Please Repair from Garage\"", Shown("LostTxt"));
		Assert.Equal("0", Shown("ColecVDLostTxt"));

		StartLevel(3);
		Scenes.Touch("LostTrigger");
		Assert.Equal("\"Try again\"", Shown("LostTxt"));
	}

	[Fact]
	public void UpsideDownForTwoSecondsLosesUnlessRightedFirst()
	{
		StartLevel(2);
		var car = GameObject.Find("myplayer").transform;
		car.rotation = Quaternion.Euler(0f, 0f, 180f);
		// A 1.5 s flip that is righted does not carry over: the later 170° roll shows no loss at
		// 1.9 s and a loss by 2.1 s, and since 1.5 + 1.9 passes 2 s without a loss, the flip timer
		// restarts once the car is upright.
		Host.Run(1.5f);
		car.rotation = Quaternion.identity;
		Host.Run(1f);
		car.rotation = Quaternion.Euler(0f, 0f, 170f);
		Host.Run(1.9f);
		Assert.False(Active("lossUI"));
		Host.Run(0.2f);
		Assert.True(Active("lossUI"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
	}

	[Fact]
	public void ResultButtonsLoadTheirScenesAndFourByFourSwitchesTheWheels()
	{
		StartLevel(4);
		var level = Level<Level4>();
		level.FourByFour(true);
		level.FourByFourSteering(true);
		// FourByFour and FourByFourSteering leave wheels 0 and 1 driving and wheels 2 and 3
		// steering.
		var wheels = GameObject.Find("myplayer").GetComponent<VehicleController>().wheels;
		Assert.True(wheels[0].drive && wheels[1].drive && wheels[2].steer && wheels[3].steer);
		Assert.False(wheels[2].drive || wheels[0].steer);
		var buttons = new (System.Action, string)[]
		{
			(level.Restart, "Level4"), (level.menu, "Scene2Main"), (level.HomeBtn, "Scene2Main"), (level.Garage, "Scene4CarShop"), (level.next, "Scene3Level"),
		};
		foreach (var (press, scene) in buttons)
		{
			// Level9 is loaded first so each button's check sees a change to its own scene.
			Application.LoadLevel("Level9");
			press();
			Host.Frame();
			Assert.Equal(scene, Application.loadedLevelName);
		}
		StartLevel(4);
		Press(KeyCode.Escape);
		Assert.Equal("Scene3Level", Application.loadedLevelName);
	}
}
