/*
 * Runs one scripted session of the game with no device. It resets the host on the save file,
 * registers the scene builders and loads Scene0Init. It then alternates between running frames
 * until the next expected scene is loaded and calling the handlers a player's taps would reach.
 * Screen text is read back through object paths and printed, so each step shows what the scripts
 * put on screen. Driving moves the car and calls the fuel bar's per-frame method directly, and
 * pickups are reached by having Scenes.Touch report a contact. The exit code is 0 only when the
 * host recorded no script errors.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: plays the engine's part (loads the first scene, runs frames, moves the car
/// and reports its contacts) and walks the main path as a player would, printing what the
/// player sees.
/// </summary>
public static class Program
{
	static void Say(string text) => Console.WriteLine(text);
	/// <summary>
	/// Reads the Text of the object at a slash-separated path such as CashManager/VDText, which
	/// matches the parent and child names that Scenes gives the objects it builds.
	/// </summary>
	static string Label(string path) => GameObject.Find(path).GetComponent<Text>().text;

	static void RunUntilLoaded(string scene, float seconds)
	{
		// Stops as soon as the named scene is loaded or the time limit passes, so a scene that
		// never arrives cannot hang the run. On a timeout the next line prints the scene that is
		// actually loaded, which makes the miss visible.
		for (float end = Time.time + seconds; Application.loadedLevelName != scene && Time.time < end;) Host.Frame();
		Say($"[{Time.time:F2} s] scene loaded: {Application.loadedLevelName}");
	}

	public static int Main()
	{
		var file = PlayerPrefs.DefaultFile;
		// Checked before Host.Reset, so the message can tell a first launch from one with saved
		// progress.
		bool saved = File.Exists(file);
		Host.Reset(file);
		Say(saved
			? $"Starting from the saved progress in {file}: V$ {PlayerPrefs.GetInt("EarnedVDollar")}, XP {PlayerPrefs.GetInt("xP")}, "
				+ $"wins {PlayerPrefs.GetInt("WinTotal")}, StarLevel {PlayerPrefs.GetString("StarLevel")}"
			: $"First launch: no saved progress yet ({file})");
		Scenes.RegisterAll();

		Host.Load("Scene0Init");
		Say($"[{Time.time:F2} s] scene loaded: Scene0Init");
		RunUntilLoaded("Scene1Splash", 2f);
		// Each load is followed by one more Host.Frame before anything in the new scene is read or
		// tapped.
		Host.Frame();
		Say($"Google Play: {GooglePlayConnection.state}; the splash image fades out after 3 s");
		RunUntilLoaded("Scene2Main", 6f);
		Host.Frame();
		Say($"Main menu: promo code {Label("PromoCode")}, {Label("CashManager/VDText")}, {Label("CashManager/XPText")}");

		Say("Player taps Mission mode");
		GameObject.Find("Scene2Main").GetComponent<Scene2Main>().MissionMode();
		RunUntilLoaded("Scene3Level", 1f);
		Host.Frame();
		Say($"Level select: level 1 {Label("StarLevelManager/0/Stars")}, "
			+ $"level 2 locked: {GameObject.Find("StarLevelManager/1/Lock") != null}, stars {Label("StarCountAmount")}");

		Say("Player chooses level 1");
		var select = GameObject.Find("StarLevelManager").GetComponent<StarLevelManager>();
		// Button 0 is level 1, because LevelSelect names its 21 buttons by array index, 0 to 20.
		select.OnClicked(GameObject.Find("StarLevelManager/0").GetComponent<Button>());
		select.BtnClick();
		RunUntilLoaded("Scene4CarShop", 1f);
		Host.Frame();
		// P0 prints the fill fraction as a whole percentage, so 0.5 shows as 50 percent.
		Say($"Car shop: {Label("CarText")} on show, fuel {GameObject.Find("FuelBar").GetComponent<Image>().fillAmount:P0}, {Label("CashManager/VDText")}");

		Say("Player taps Go");
		GameObject.Find("Scene4LevelManager").GetComponent<Scene4LevelManager>().Go();
		RunUntilLoaded("Level1", 1f);
		Host.Frame();
		var car = GameObject.Find("myplayer");
		var pedal = GameObject.Find("FuelBar").GetComponent<VehicleFuelBar>();
		Say($"Level 1: {PlayerPrefs.GetString("carChoice")} spawned as {car.name}, fuel key {PlayerPrefs.GetString("FuelPP")}");

		Drive(car, pedal, 2f);
		Say("The car touches a star");
		Scenes.Touch("Star");
		Drive(car, pedal, 2f);
		Say($"  stars: {Label("StarCount")}");
		Say("The car touches a cash pickup");
		Scenes.Touch("Cash");
		Say($"  {Label("CashManager/VDText")}");
		Drive(car, pedal, 2f);
		Say($"  fuel left {pedal.verticle.fillAmount:P1}");
		Say("The car reaches the WinTrigger");
		Scenes.Touch("WinTrigger");
		Host.Run(2.1f);
		Say($"Win screen shown: {GameObject.Find("wonUI") != null}; collected V$ {Label("ColecVDTxt")}, XP gained {Label("xpGainTxt")}, stars {Label("starTxt")}");

		Say($"Saved progress: V$ {PlayerPrefs.GetInt("EarnedVDollar")}, XP {PlayerPrefs.GetInt("xP")}, wins {PlayerPrefs.GetInt("WinTotal")}, "
			+ $"StarLevel {PlayerPrefs.GetString("StarLevel")}, fuel of Car_1 {PlayerPrefs.GetFloat("FuelPP0"):F3}");
		foreach (var e in Host.errors) Say("Script error: " + e.Message);
		return Host.errors.Count == 0 ? 0 : 1;
	}

	/// <summary>The host drives the car forward and plays the pedal each frame.</summary>
	static void Drive(GameObject car, VehicleFuelBar pedal, float seconds)
	{
		// The loop runs on Time.time, so it ends only as Host.Frame moves the clock. Each pass
		// moves the car 0.3 units, then runs the fuel bar's method before the frame.
		for (float end = Time.time + seconds; Time.time < end;)
		{
			car.transform.Translate(Vector3.forward * 0.3f);
			pedal.VerticleFuelBar();
			Host.Frame();
		}
	}
}
