/*
 * Menu scenes are checked here: splash fade, main menu panels and promo code, level select stars
 * and locks, the rate prompt, settings, the persistent music object, the rate-us screen, game
 * modes and the money and XP labels. Each test opens scenes with Open, calls the scene's button
 * methods directly, then reads the loaded scene name, PlayerPrefs and what platform classes such
 * as AndroidPopUp.shown and Application.opened recorded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Kit
{

	[Fact]
	public void SplashConnectsThenFadesOutAndOpensTheMainMenu()
	{
		Open("Scene1Splash");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		var image = Find<Image>("FadeOut");
		// The fade image stays opaque until about 3 s, is half transparent at 4 s, and the main
		// menu loads by about 5 s.
		Host.Run(2.9f);
		Assert.Equal(1f, image.color.a);
		Host.Run(1.1f);
		Assert.InRange(image.color.a, 0.4f, 0.6f);
		Host.Run(1.05f);
		Assert.Equal("Scene2Main", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuKeepsItsPromoCodeAndOpensItsPanelsAndScenes()
	{
		PlayerPrefs.SetInt("GetAds", 1);
		Open("Scene2Main");
		// The promo code is six digits and reads the same on the second visit.
		var code = Shown("PromoCode");
		Assert.Matches("^[0-9]{6}$", code);
		Assert.Equal("gameOver", Analytics.sent.Single().name);
		// GetAds flips on each visit, 1 to 0 on the first and back to 1 on the second.
		Assert.Equal(0, PlayerPrefs.GetInt("GetAds"));
		var menu = Find<Scene2Main>("Scene2Main");
		menu.HowToPlay();
		Assert.True(Active("HowToPlay"));
		menu.CloseHowToPlay();
		Assert.False(Active("HowToPlay"));
		menu.share();
		Assert.Contains("Play SUV Simulator 4X4", AndroidSocialGate.shares.Single().text);
		menu.rateUs();
		Host.Frame();
		Assert.Equal("Scene8RateUs", Application.loadedLevelName);

		Open("Scene2Main");
		Assert.Equal(code, Shown("PromoCode"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetAds"));
		menu = Find<Scene2Main>("Scene2Main");
		menu.MissionMode();
		// MissionMode shows the loading text at once and the scene changes on the next frame.
		Assert.True(menu.LoadingTxt.activeSelf);
		Host.Frame();
		Assert.Equal("Scene3Level", Application.loadedLevelName);

		Open("Scene2Main");
		Find<Scene2Main>("Scene2Main").exit();
		Assert.True(Application.quit);
		// quit is cleared so the Escape check proves its own call.
		Application.quit = false;
		Press(KeyCode.Escape);
		Assert.True(Application.quit);
	}

	[Fact]
	public void LevelSelectShowsStarsLocksAndTotalAndOpensALevel()
	{
		// Digits give each level's best stars, 3, 2, 1 and 0 for the first four, with 9 locking
		// the fifth onward; the total shown is 3 + 2 + 1 + 0 = 6 of 21 × 3 = 63.
		PlayerPrefs.SetString("StarLevel", "3210999999999999999999");
		Open("Scene3Level");
		Assert.Equal("★  ★  ★", Shown("StarLevelManager/0/Stars"));
		Assert.Equal("★  ★  ☆", Shown("StarLevelManager/1/Stars"));
		Assert.Equal("☆  ☆  ☆", Shown("StarLevelManager/3/Stars"));
		Assert.True(Active("StarLevelManager/4/Lock"));
		Assert.False(Active("StarLevelManager/4/No"));
		Assert.Equal("", Shown("StarLevelManager/4/Stars"));
		Assert.Equal("6/63", Shown("StarCountAmount"));
		Assert.Equal(6, PlayerPrefs.GetInt("countStar"));

		var select = Find<StarLevelManager>("StarLevelManager");
		select.OnClicked(Find<Button>("StarLevelManager/2"));
		select.BtnClick();
		// BtnClick on the third level loads the car shop after a delay between 0.05 s and 0.15 s,
		// saving LevelNo 3 and LevelSeleced "Level3".
		Host.Run(0.05f);
		Assert.Equal("Scene3Level", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelNo"));
		Assert.Equal("Level3", PlayerPrefs.GetString("LevelSeleced"));

		// play on buttons 0 and 20 opens Level1 with Car_1 and Level21 with Car_7; button 5 opens
		// the car shop instead, with carChoice reading Car_7.
		foreach (var (button, scene, car) in new[] { ("0", "Level1", "Car_1"), ("20", "Level21", "Car_7"), ("5", "Scene4CarShop", "Car_7") })
		{
			Open("Scene3Level");
			select = Find<StarLevelManager>("StarLevelManager");
			select.OnClicked(Find<Button>("StarLevelManager/" + button));
			select.play();
			Host.Frame();
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(car, PlayerPrefs.GetString("carChoice"));
		}
		Open("Scene3Level");
		Press(KeyCode.Escape);
		Assert.Equal("Scene2Main", Application.loadedLevelName);
	}

	[Fact]
	public void RatePromptSavesEachAnswer()
	{
		PlayerPrefs.SetString("StarLevel", "0999999999999999999999");
		PlayerPrefs.SetInt("rated", 2);
		PlayerPrefs.SetInt("rateUs", 4);
		Open("Scene3Level");
		// With rated at 2 and rateUs at 4 the visit asks once; YES opens the rating popup, whose
		// answers save rated as 1 for RATED, 2 for REMIND and 3 for DECLINED.
		var ask = Assert.Single(AndroidPopUp.shown);
		Assert.Equal("Enjoying This Game?", ask.message);
		ask.Answer(AndroidDialogResult.YES);
		var popup = Assert.IsType<AndroidRateUsPopUp>(AndroidPopUp.shown[1]);
		popup.Answer(AndroidDialogResult.RATED);
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		popup.Answer(AndroidDialogResult.REMIND);
		Assert.Equal(2, PlayerPrefs.GetInt("rated"));
		popup.Answer(AndroidDialogResult.DECLINED);
		Assert.Equal(3, PlayerPrefs.GetInt("rated"));
	}

	[Fact]
	public void RatePromptOnlyEveryFifthVisitWhileRatedIsTwoAndALockedLevelDoesNothing()
	{
		PlayerPrefs.SetString("StarLevel", "0999999999999999999999");
		PlayerPrefs.SetInt("rated", 2);
		PlayerPrefs.SetInt("rateUs", 5);
		Open("Scene3Level");
		// rateUs 5 asks nothing and 14 asks, a five-visit cycle; 9 with rated at 1 asks nothing,
		// and NO saves rated 3.
		Assert.Empty(AndroidPopUp.shown);
		PlayerPrefs.SetInt("rateUs", 9);
		PlayerPrefs.SetInt("rated", 1);
		Open("Scene3Level");
		Assert.Empty(AndroidPopUp.shown);
		PlayerPrefs.SetInt("rateUs", 14);
		PlayerPrefs.SetInt("rated", 2);
		Open("Scene3Level");
		AndroidPopUp.shown.Single().Answer(AndroidDialogResult.NO);
		Assert.Equal(3, PlayerPrefs.GetInt("rated"));
		Assert.Single(AndroidPopUp.shown);

		var select = Find<StarLevelManager>("StarLevelManager");
		select.OnClicked(Find<Button>("StarLevelManager/1"));
		// Level two is locked by its 9, so BtnClick neither loads anything nor saves LevelNo.
		select.BtnClick();
		Host.Run(0.3f);
		Assert.Equal("Scene3Level", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("LevelNo"));
	}

	[Fact]
	public void SettingsToggleSoundBothWaysAndSaveTheControlScheme()
	{
		PlayerPrefs.SetInt("SoundON", 1);
		Open("Scene7Setting");
		Assert.Equal("on", Find<Image>("SoundBtn").sprite.name);
		Find<Scene7LevelManager>("Settings").bgSoundOnOff();
		// Two frames let the button sprite follow the toggled SoundON value.
		Host.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundON"));
		Assert.Equal("off", Find<Image>("SoundBtn").sprite.name);
		Find<Scene7LevelManager>("Settings").bgSoundOnOff();
		Host.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundON"));
		Assert.Equal("on", Find<Image>("SoundBtn").sprite.name);

		var settings = Find<Scene7LevelManager>("Settings");
		settings.steer();
		Assert.Equal("steer", PlayerPrefs.GetString("control"));
		settings.slider();
		Assert.Equal("slider", PlayerPrefs.GetString("control"));
		settings.tilt();
		Assert.Equal("tilt", PlayerPrefs.GetString("control"));
		settings.CreditsUiOn();
		Assert.True(Active("Credits"));
		settings.CreditsUiOf();
		Assert.False(Active("Credits"));
		settings.PP();
		Assert.Contains("privacy", Application.opened.Single());
		settings.menu();
		Assert.True(settings.LoadingTxt.activeSelf);
		Host.Frame();
		Assert.Equal("Scene2Main", Application.loadedLevelName);
		Open("Scene7Setting");
		Press(KeyCode.Escape);
		// Escape from settings goes to the car shop.
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
	}

	[Fact]
	public void LevelShowsOnlyTheSavedControlScheme()
	{
		PlayerPrefs.SetString("carChoice", "Car_1");
		Open("Level1");
		// With no control saved in this test the slider scheme shows; saving "tilt" shows only the
		// tilt controls on the next load.
		Assert.True(Active("CarControl/Slider"));
		Assert.False(Active("CarControl/Tilt") || Active("CarControl/Steer"));
		PlayerPrefs.SetString("control", "tilt");
		Open("Level1");
		Assert.True(Active("CarControl/Tilt"));
		Assert.False(Active("CarControl/Slider") || Active("CarControl/Steer"));
	}

	[Fact]
	public void OneMusicObjectPlaysMenuAndLevelClipsAndStopsWhenSoundIsOff()
	{
		PlayerPrefs.SetInt("SoundON", 1);
		PlayerPrefs.SetString("carChoice", "Car_1");
		Open("Scene2Main");
		var music = BGSound.instance.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("menu", music.clip.name);
		Open("Level1");
		Assert.Equal("level", music.clip.name);
		Open("Scene2Main");
		// Returning to the main menu keeps a single BGSound and its AudioSource, switching the
		// clip between menu and level; with SoundON at 0 it stays silent in settings and levels.
		Assert.Equal(music, Assert.Single(Object.FindObjectsOfType<BGSound>()).GetComponent<AudioSource>());
		Assert.Equal("menu", music.clip.name);
		Assert.True(music.isPlaying);
		PlayerPrefs.SetInt("SoundON", 0);
		Open("Scene7Setting");
		Assert.False(music.isPlaying);
		Open("Level1");
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void RateUsScreenGoesBackOpensTheStoreAndItsStarPanels()
	{
		Open("Scene2Main");
		Open("Scene8RateUs");
		var rate = Find<Scene8LevelManager>("RateUs");
		rate.Star1();
		rate.Star2();
		Assert.True(Active("Star1") && Active("Star2"));
		rate.CloseStar1();
		rate.CloseStar2();
		Assert.False(Active("Star1") || Active("Star2"));
		rate.rateUs();
		Assert.Contains("store.example", Application.opened.Single());
		rate.freeVD();
		Host.Frame();
		Assert.Equal("Scene5FreeVD", Application.loadedLevelName);
		// back loads whatever scene BackLevel names.
		PlayerPrefs.SetString("BackLevel", "Scene4CarShop");
		Open("Scene8RateUs");
		Find<Scene8LevelManager>("RateUs").back();
		Host.Frame();
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
		Open("Scene8RateUs");
		Find<Scene8LevelManager>("RateUs").menu();
		Host.Frame();
		Assert.Equal("Scene2Main", Application.loadedLevelName);
	}

	[Fact]
	public void GameModesSaveTheModeAndOpenTheCarShop()
	{
		// The scene is built on the spot with its sound clip assigned.
		Host.Scene("Scene9", () => Scenes.Add<Scene9LevelManager>("Modes").sound = new AudioClip());
		Open("Scene9");
		var modes = Find<Scene9LevelManager>("Modes");
		modes.FreeMode();
		// The modes save GameMode 1 to 4 in the order Free, Cop, Traffic and CheckPoint, and the
		// car shop is loaded by the next frame.
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		modes.CopMode();
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		modes.TrafficMode();
		Assert.Equal(3, PlayerPrefs.GetInt("GameMode"));
		modes.CheckPointMode();
		Assert.Equal(4, PlayerPrefs.GetInt("GameMode"));
		Host.Frame();
		Assert.Equal("Scene4CarShop", Application.loadedLevelName);
		Open("Scene9");
		Press(KeyCode.Escape);
		Assert.Equal("Scene2Main", Application.loadedLevelName);
	}

	[Fact]
	public void MoneyAndXpLabelsShowTheSavedFiguresWithMillionsShortened()
	{
		PlayerPrefs.SetInt("EarnedVDollar", 650);
		PlayerPrefs.SetInt("xP", 12);
		Host.Scene("Hud", () => Scenes.Cash());
		Open("Hud");
		Assert.Equal("V$: 650", Shown("CashManager/VDText"));
		Assert.Equal("XP: 12", Shown("CashManager/XPText"));
		// The label shortens millions to two decimals, 2,345,000 showing as 2.35M, once VDUpdate
		// rereads the setting.
		PlayerPrefs.SetInt("EarnedVDollar", 2345000);
		Find<CashManager>("CashManager").VDUpdate();
		Assert.Equal("V$: 2.35M", Shown("CashManager/VDText"));
	}
}
