/*
 * Car shop, rewarded ads, free money, purchases, daily reward, leaderboard, +1, interstitials and
 * screenshot sharing are checked by opening scenes, calling their methods and reading PlayerPrefs,
 * UI text and what the platform classes recorded. Shop and Fuel look up the shop manager and the
 * fuel bar again on each call, so each call sees the scene open at that moment. Prices seen here
 * are 10000 V$ for Car_3 and 250 V$ for a full tank.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Kit
{
	static Scene4LevelManager Shop() => Find<Scene4LevelManager>("Scene4LevelManager");
	static float Fuel() => Find<Image>("FuelBar").fillAmount;

	[Fact]
	public void BrowsingCarsWrapsBothWaysAndShowsTheCarOnShow()
	{
		// Only Car_2's fuel is set, so Car_1 shows a full bar and the bar later follows the car on
		// show.
		PlayerPrefs.SetFloat("FuelPP1", 0.5f);
		Open("Scene4CarShop");
		Assert.Equal("Car_1", PlayerPrefs.GetString("carChoice"));
		Assert.Equal(1f, Fuel());
		Assert.Equal(1f, Find<Image>("DamageBar").fillAmount);
		Shop().previous();
		// CarInUse counts from 0 for Car_1, so previous from the first car wraps to 6, Car_7, and
		// two nexts from there wrap to 1, Car_2.
		Assert.Equal(6, PlayerPrefs.GetInt("CarInUse"));
		Assert.Equal("Car_7", PlayerPrefs.GetString("carChoice"));
		Assert.Equal("Car 7", Shown("CarText"));
		// Only the car on show exists as a Customizations object.
		Assert.Equal(new[] { "Car_7" }, Object.FindObjectsOfType<Customizations>().Select(c => c.name));
		Shop().next();
		Shop().next();
		Assert.Equal("Car_2", PlayerPrefs.GetString("carChoice"));
		Assert.Equal(0.5f, Fuel());
		Assert.Equal(new[] { "Car_2" }, Object.FindObjectsOfType<Customizations>().Select(c => c.name));
	}

	[Fact]
	public void GoUnlocksACarByXpAndLoadsTheLevelThatNeedsIt()
	{
		PlayerPrefs.SetInt("xP", 25);
		PlayerPrefs.SetString("LevelSeleced", "Level5");
		Open("Scene4CarShop");
		Shop().next();
		// With xP 25, Go on Car_2 sets CarUnlock1 and then loads the saved Level5.
		Shop().Go();
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlock1"));
		Host.Frame();
		Assert.Equal("Level5", Application.loadedLevelName);
	}

	[Fact]
	public void GoWithALockedOrWrongCarOpensTheBuyPanelOrAsksForAnotherCar()
	{
		PlayerPrefs.SetInt("xP", 25);
		PlayerPrefs.SetString("LevelSeleced", "Level5");
		Open("Scene4CarShop");
		// Level5 needs Car 2, so Go with Car_1 only shows a message.
		Shop().Go();
		Assert.Equal(("Need another Car", "You need Car 2"), AndroidMessage.shown.Single());
		Shop().next();
		Shop().next();
		Shop().Go();
		Assert.True(Active("BuyCar"));
		// Car_3 costs 10000 V$ and needs 15 more XP than the 25 held, 40 in all; Go stays in the
		// shop and unlocks nothing.
		Assert.Equal("10000", Shown("BuyCar/VDReq"));
		Assert.Equal("15", Shown("BuyCar/XPRem"));
		Host.Frame();
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("CarUnlock2"));
	}

	[Fact]
	public void BuyingACarPaysUnlocksAndUpdatesTheMoney()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 12000);
		Open("Scene4CarShop");
		Shop().next();
		Shop().next();
		Shop().Go();
		// BuyCar takes the 10000 price, 12000 leaving 2000, and saves CarUnlockAchiv as 2.
		Shop().BuyCar();
		Assert.Equal(2000, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarUnlock2"));
		Assert.Equal(2, PlayerPrefs.GetInt("CarUnlockAchiv"));
		Assert.False(Active("BuyCar"));
		Assert.Equal("V$: 2000", Shown("CashManager/VDText"));
	}

	[Fact]
	public void NotEnoughMoneyToBuyOrRefuelOpensTheInsufficientPanel()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 100);
		PlayerPrefs.SetFloat("FuelPP0", 0.5f);
		Open("Scene4CarShop");
		Shop().next();
		// With 100 V$, neither Car_2 nor the 125 V$ half-tank refill goes through; both open
		// InsufficientVD and leave money and fuel as they were.
		Shop().BuyCar();
		Assert.True(Active("InsufficientVD"));
		Assert.Equal(0, PlayerPrefs.GetInt("CarUnlock1"));
		Shop().closeInsufficient();
		Shop().previous();
		Shop().RefillUI();
		Shop().RefillUsingVD();
		Assert.True(Active("InsufficientVD"));
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("FuelPP0"));
	}

	[Fact]
	public void RefuellingInTheShopChargesTheMissingPart()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 1000);
		PlayerPrefs.SetFloat("FuelPP0", 0.5f);
		Open("Scene4CarShop");
		Shop().RefillUI();
		// The price is the missing fraction times 250: 0.5 × 250 = 125, leaving 875.
		Assert.Equal("125 V$:", Shown("RefillPopUp/FuelAmount"));
		Shop().RefillUsingVD();
		Assert.Equal(875, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(1f, Fuel());
		Assert.Equal(1f, PlayerPrefs.GetFloat("FuelPP0"));
		Assert.Equal("V$: 875", Shown("CashManager/VDText"));
		Assert.False(Active("RefillPopUp"));
	}

	[Fact]
	public void PointingAtThePalettePaintsTheCarOnShow()
	{
		Open("Scene4CarShop");
		// After ColorPicker opens the panel, each frame paints Car_1's CarBody with the palette
		// colour under the pointer; a second call closes the panel.
		Shop().ColorPicker();
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Host.Frame();
		var paint = Find<MeshRenderer>("CarRotate/Car_1/CarBody").sharedMaterial.color;
		Assert.Equal(4 / 7f, paint.r, 3);
		Assert.Equal(3 / 7f, paint.g, 3);
		Input.mousePosition = new Vector3(453f, Screen.height / 2f, 0f);
		Host.Frame();
		Assert.Equal(1 / 7f, Find<MeshRenderer>("CarRotate/Car_1/CarBody").sharedMaterial.color.r, 3);
		Shop().ColorPicker();
		Assert.False(Active("ColorPanel"));
	}

	[Fact]
	public void RewardedAdsGiveFuelMoneyAndHintsOnceEach()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 100);
		PlayerPrefs.SetFloat("FuelPP0", 0.5f);
		Open("Scene4CarShop");
		var ads = Find<GetCoinsButton>("AddGo");
		// AppLovin is used while available: the fuel ad fills FuelPP0, the cash ad adds 500, and a
		// repeated approval event sent by message pays nothing more.
		ads.ShowAdFuel();
		Assert.Equal(1f, PlayerPrefs.GetFloat("FuelPP0"));
		Assert.Equal(1f, Fuel());
		ads.ShowRDAds();
		Assert.Equal(600, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal("V$: 600", Shown("CashManager/VDText"));
		GameObject.Find("AddGo").SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
		Assert.Equal(600, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(2, AppLovin.rewardedShown);

		// Without AppLovin, hint and fuel ads in a level show a "rewardedVideo" through
		// Advertisement instead, the hint showing both arrows.
		AppLovin.available = false;
		PlayerPrefs.SetFloat("FuelPP0", 0.5f);
		PlayerPrefs.SetString("carChoice", "Car_1");
		Open("Level1");
		ads = Find<GetCoinsButton>("AddGo");
		ads.ShowHint();
		Assert.True(Active("HintArrow1") && Active("HintArrow2"));
		ads.ShowAdFuel();
		Assert.Equal(1f, PlayerPrefs.GetFloat("FuelPP0"));
		Assert.Equal(new[] { "rewardedVideo", "rewardedVideo" }, Advertisement.shown);
	}

	[Fact]
	public void NoAdAnywhereOrASkippedAdGivesNothing()
	{
		AppLovin.available = false;
		Advertisement.result = ShowResult.Skipped;
		PlayerPrefs.SetInt("EarnedVDollar", 100);
		Open("Scene4CarShop");
		var ads = Find<GetCoinsButton>("AddGo");
		// A skipped or failed video pays nothing; the message appears only once no video is ready
		// at all.
		ads.ShowRDAds();
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
		Advertisement.result = ShowResult.Failed;
		ads.ShowRDAds();
		Advertisement.ready = false;
		ads.ShowRDAds();
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal("No Ads available, Please check your internet connection or try later", AndroidMessage.shown.Single().text);
	}

	[Fact]
	public void FreeMoneyForAPostOrAFollowComesTenSecondsLaterOnce()
	{
		Open("Scene5FreeVD");
		var free = Find<Scene5FreeVD>("FreeVD");
		free.instagram();
		// Each social action pays 500 ten seconds later: nothing at 9.9 s, paid by 10.1 s.
		Host.Run(9.9f);
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedVDollar"));
		Host.Run(0.2f);
		Assert.Equal(500, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal("Congratulations 500V$ accredited", Shown("Dialog"));
		Assert.Equal("V$: 500", Shown("CashManager/VDText"));
		free.TwitterFollow();
		free.GPlus();
		free.FBLike();
		// Three more actions open three pages and pay 1500 together, 2000 in all; repeating them
		// shows the already-done notice and pays nothing.
		Assert.Equal(3, Application.opened.Count);
		Host.Run(10.1f);
		Assert.Equal(2000, PlayerPrefs.GetInt("EarnedVDollar"));
		free.TwitterFollow();
		Assert.Equal("You Have Already Followed Us", Shown("Dialog"));
		free.FBLike();
		Assert.Equal("You Have Already Liked Us", Shown("Dialog"));
		Host.Run(10.1f);
		Assert.Equal(2000, PlayerPrefs.GetInt("EarnedVDollar"));

		AndroidInstagramManager.result = InstagramPostResult.NoApplicationInstalled;
		free.instagram();
		// A failed post shows its failure text, which clears about 4 s later without paying.
		Assert.StartsWith("Posting Failed", Shown("Dialog"));
		Host.Run(4.1f);
		Assert.Equal("", Shown("Dialog"));
		Assert.Equal(2000, PlayerPrefs.GetInt("EarnedVDollar"));
		free.back();
		Host.Frame();
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
	}

	[Fact]
	public void ApprovedPacksAddTheirMoneyAndFlagsAndAreConsumed()
	{
		Open("Scene6Buy");
		var buy = Find<Scene6LevelManager>("Buy");
		var packs = new (System.Action press, string sku, int money, int noAds, int unRepair, int unFuel)[]
		{
			(buy.Dollar_2, "2dollar", 50000, 0, 0, 0), (buy.Dollar_3, "3dollar", 75000, 1, 0, 0), (buy.Dollar_4, "4dollar", 100000, 1, 1, 0),
			(buy.Dollar_5, "5dollar", 150000, 1, 0, 1), (buy.BuyOffer, "buyoffer", 500000, 1, 1, 1),
		};
		foreach (var p in packs)
		{
			// Money and flags are zeroed before each pack so the values read belong to that pack.
			foreach (var flag in new[] { "EarnedVDollar", "noAds", "UnRepair", "UnFuel" }) PlayerPrefs.SetInt(flag, 0);
			// Each press is approved beforehand; the pack then pays its money, sets its flags and
			// has its SKU consumed, with the label updated on the next frame.
			AndroidInAppPurchaseManager.instance.ApproveNextPurchase();
			p.press();
			var saved = (PlayerPrefs.GetInt("EarnedVDollar"), PlayerPrefs.GetInt("noAds"), PlayerPrefs.GetInt("UnRepair"), PlayerPrefs.GetInt("UnFuel"));
			Assert.Equal((p.money, p.noAds, p.unRepair, p.unFuel), saved);
			Assert.Equal(p.sku, AndroidInAppPurchaseManager.instance.consumed.Last());
			Host.Frame();
			Assert.Equal("V$: " + p.money, Shown("CashManager/VDText"));
		}
		buy.freeVD();
		Host.Frame();
		Assert.Equal("Scene5FreeVD", Application.loadedLevelName);
	}

	[Fact]
	public void APurchaseAndADailyRewardArePaidOnceAfterASecondVisit()
	{
		Open("Scene6Buy");
		// Opening the buy scene twice still pays a single purchase once and consumes it once; the
		// main menu opened twice likewise credits the daily reward once.
		Open("Scene6Buy");
		AndroidInAppPurchaseManager.instance.ApproveNextPurchase();
		Find<Scene6LevelManager>("Buy").Dollar_2();
		Assert.Equal(50000, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Single(AndroidInAppPurchaseManager.instance.consumed);

		Open("Scene2Main");
		Open("Scene2Main");
		GoogleCloudMessageService.instance.Deliver("Your todays reward is ready", null, true);
		Assert.Equal(50000 + int.Parse(Shown("DailyReward/DailyBonusAmount")), PlayerPrefs.GetInt("EarnedVDollar"));
	}

	[Fact]
	public void AnUnpaidPurchaseChangesNothing()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 100);
		Open("Scene6Buy");
		// Without approval the purchase shows the failure message and pays, flags and consumes
		// nothing; back leads to level select.
		Find<Scene6LevelManager>("Buy").Dollar_5();
		Host.Frame();
		Assert.Equal(("Product Purchase Failed", "Try again"), AndroidMessage.shown.Single());
		Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnFuel"));
		Assert.Empty(AndroidInAppPurchaseManager.instance.consumed);
		Find<Scene6LevelManager>("Buy").back();
		Host.Frame();
		Assert.Equal("Scene3Level", Application.loadedLevelName);
	}

	[Fact]
	public void DailyRewardNotificationOpensTheBonusAndOtherTextsDoNothing()
	{
		Open("Scene2Main");
		Assert.True(GoogleCloudMessageService.instance.registered);
		// A text other than "Your todays reward is ready" shows no bonus and pays nothing.
		GoogleCloudMessageService.instance.Deliver("Hello", null, true);
		Assert.False(Active("DailyReward"));
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedVDollar"));
		GoogleCloudMessageService.instance.Deliver("Your todays reward is ready", null, true);
		Assert.True(Active("DailyReward"));
		var amount = int.Parse(Shown("DailyReward/DailyBonusAmount"));
		// The bonus lies between 500 and 1400 in whole hundreds and is credited at once.
		Assert.InRange(amount, 500, 1400);
		Assert.Equal(0, amount % 100);
		Assert.Equal(amount, PlayerPrefs.GetInt("EarnedVDollar"));
		Assert.Equal("V$: " + amount, Shown("CashManager/VDText"));
		Find<Scene2Main>("Scene2Main").CloseDailyReward();
		Assert.False(Active("DailyReward"));
	}

	[Fact]
	public void LeaderboardConnectsShowsTheBoardAndSubmitsXpButAMissingBoardDoesNothing()
	{
		Host.Scene("Board", () => Scenes.Add<LBGoogle>("Leaderboard"));
		PlayerPrefs.SetInt("xP", 42);
		Open("Board");
		Find<LBGoogle>("Leaderboard").SubmitScoreToGoogleLB();
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		// Before a board is added nothing is shown; afterwards submitting shows it and records the
		// xP of 42 as its score.
		Assert.Empty(GooglePlayManager.Instance.shown);
		var board = GooglePlayManager.Instance.AddLeaderBoard("YOUR_LEADERBOARD_ID");
		Find<LBGoogle>("Leaderboard").SubmitScoreToGoogleLB();
		Assert.Equal("YOUR_LEADERBOARD_ID", GooglePlayManager.Instance.shown.Single());
		Assert.Equal(42, board.score);
	}

	[Fact]
	public void PlusOneButtonShowsOnceAndThanksOtherwiseTheProxyShows()
	{
		Host.Scene("Plus", () => Scenes.Add<GPlusButton>("GPlus"));
		Host.Scene("Hide", () => Scenes.Add<HideGP>("HideGP"));
		PlayerPrefs.SetInt("GP", 2);
		Open("Plus");
		// Opening with GP at 2 raises it to 3 and shows the +1 button, whose click thanks the
		// player; at 3 no new button shows and proxy 1 becomes visible until the HideGP scene
		// hides it.
		Assert.Equal(3, PlayerPrefs.GetInt("GP"));
		AN_PlusButton.shown.Single().Click();
		Assert.Equal(("Google Plus", "Thank You For +1"), AndroidMessage.shown.Single());
		Assert.Empty(AN_PlusButtonProxy.visible);
		Open("Plus");
		Assert.Single(AN_PlusButton.shown);
		Assert.Contains(1, AN_PlusButtonProxy.visible);
		Open("Hide");
		Assert.Empty(AN_PlusButtonProxy.visible);
	}

	[Fact]
	public void AdsStartUnlessRemovedAndInterstitialsShowOnGarageAndNextOnlyWhileNoAdsIsZero()
	{
		Open("Scene2Main");
		Assert.True(AppLovin.initialized && AppLovin.HasPreloadedInterstitial());
		Assert.Equal("YOUR_ONEAUDIENCE_APP_KEY", Find<OneAudienceUnity>("OneAudience").key);
		PlayerPrefs.SetString("carChoice", "Car_1");
		Open("Level1");
		AppLovin.available = false;
		Find<Level1>("Level1").Garage();
		Host.Frame();
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
		// Garage shows one AppLovin interstitial and next shows one Advertisement video; after
		// Relaunch with noAds at 1, AppLovin is not initialised and neither kind of ad shows.
		Assert.Equal(1, AppLovin.interstitialsShown);
		Open("Level1");
		Find<Level1>("Level1").next();
		Host.Frame();
		Assert.Equal("Scene3Level", Application.loadedLevelName);
		Assert.Single(Advertisement.shown);

		Relaunch();
		PlayerPrefs.SetInt("noAds", 1);
		Open("Scene2Main");
		Assert.False(AppLovin.initialized);
		PlayerPrefs.SetString("carChoice", "Car_1");
		Open("Level1");
		Find<Level1>("Level1").Garage();
		Host.Frame();
		Assert.Equal(0, AppLovin.interstitialsShown);
		Assert.Empty(Advertisement.shown);
	}

	[Fact]
	public void ScreenshotIsSharedOnTheNextRenderedFrame()
	{
		Host.Scene("Capture", () =>
		{
			var cam = Scenes.MainCamera();
			cam.gameObject.AddComponent<CaptureAndShare>();
		});
		Open("Capture");
		Find<CaptureAndShare>("Main Camera").ScreenCapture();
		// The capture waits for a rendered frame, so nothing is shared at once; two frames later
		// one screen-sized image is shared.
		Assert.Empty(AndroidSocialGate.shares);
		Host.Frames(2);
		var share = AndroidSocialGate.shares.Single();
		Assert.StartsWith("Hey! Friends", share.text);
		Assert.Equal((Screen.width, Screen.height), (share.image.width, share.image.height));
	}
}
