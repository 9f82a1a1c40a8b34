/*
 * Builds each scene from code. RegisterAll gives the host one builder per scene name, and each
 * builder creates named GameObjects in the hierarchy the scripts search and fills the scripts'
 * inspector fields with them. Obj, Add and Label are the shared helpers; every Add makes a new
 * object, so each component sits on its own named object unless a builder adds more to it.
 * Level(n) fills the LevelN script by reflection, picking a value for each still-null public field
 * from its type or name, then wires the controls, fuel popups, cops, zones and pickups around it.
 * Touch reports a contact between the player's car and a named zone.
 */
using System;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builders for the scenes on the main path, each holding just the objects,
/// names and references that the scripts use. Scenes and art are not written.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index i of this array lines up with the car shop's per-car arrays (carName, CARMeshObjs,
	/// VDForCar, XPForCar). The names are also passed to Host.Prefab when a level builds its cars.
	/// </summary>
	public static readonly string[] CarNames = { "Car_1", "Car_2", "Car_3", "Car_4", "Car_5", "Car_6", "Car_7" };
	/// <summary>
	/// In Level(n), a GameObject field whose name is listed here starts inactive, and every other
	/// created GameObject field starts active.
	/// </summary>
	static readonly string[] hidden = { "wonUI", "lossUI", "fuelDamageObject", "resetBtn", "PickBtn", "PickBtn2", "DropBtn" };

	public static void RegisterAll()
	{
		Host.Scene("Scene0Init", FirstScene);
		Host.Scene("Scene1Splash", Splash);
		Host.Scene("Scene2Main", MainMenu);
		Host.Scene("Scene3Level", LevelSelect);
		Host.Scene("Scene4CarShop", CarShop);
		Host.Scene("Scene5FreeVD", FreeVD);
		Host.Scene("Scene6Buy", BuyVD);
		Host.Scene("Scene7Setting", Settings);
		Host.Scene("Scene8RateUs", RateUs);
		for (int n = 1; n <= 21; n++)
		{
			// The copy is needed because a C# for-loop variable is shared by all closures. Without
			// it, every LevelN builder would run after the loop has finished and see n = 22.
			int level = n;
			Host.Scene("Level" + n, () => Level(level));
		}
	}

	/// <summary>
	/// The parent is set before SetActive, so an object made inactive still hangs in its place in
	/// the hierarchy. Builders wire hidden popups this way through fields, while Program treats
	/// wonUI as shown by whether GameObject.Find returns it.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Each call creates a new GameObject named name and returns the component added to it, not the
	/// object.
	/// </summary>
	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
		Obj(name, parent, active).AddComponent<T>();

	public static Text Label(string name, GameObject parent = null) => Add<Text>(name, parent);

	/// <summary>
	/// The two labels are children of CashManager, so the paths CashManager/VDText and
	/// CashManager/XPText that Program reads resolve. Each scene that needs money builds its own
	/// CashManager.
	/// </summary>
	public static CashManager Cash()
	{
		var cash = Add<CashManager>("CashManager");
		cash.VDText = Label("VDText", cash.gameObject);
		cash.XPText = Label("XPText", cash.gameObject);
		return cash;
	}

	public static Camera MainCamera()
	{
		var cam = Add<Camera>("Main Camera");
		// The stub Camera.main returns the first enabled camera with this tag, so the tag is what
		// makes this the main camera.
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<VehicleCameraController>();
		return cam;
	}

	/// <summary>A sound source object, as the pickups and menus hold.</summary>
	static GameObject Sound(string name) => Add<AudioSource>(name).gameObject;

	public static void FirstScene()
	{
		var init = Obj("Init");
		init.AddComponent<Scene0Init>();
		// Both scripts share the Init object; Program then waits for Scene1Splash to be loaded.
		init.AddComponent<WaitNLoad>();
	}

	public static void Splash()
	{
		var fade = Add<Image>("FadeOut");
		var init = Add<InitBillingGPlay>("InitBillingGPlay");
		// FadeOut is added to the object that holds the Image, and InitBillingGPlay reaches it
		// only through this reference.
		init.fadeOut = fade.gameObject.AddComponent<FadeOut>();
	}

	public static void MainMenu()
	{
		var music = Add<BGSound>("BGSound");
		music.gameObject.AddComponent<AudioSource>();
		music.sound1 = new AudioClip { name = "menu" };
		music.sound2 = new AudioClip { name = "level" };
		var cash = Cash();
		var menu = Add<Scene2Main>("Scene2Main");
		menu.sound = new AudioClip();
		menu.howToPlay = Obj("HowToPlay", null, false);
		menu.DailyReward = Obj("DailyReward", null, false);
		menu.LoadingTxt = Obj("LoadingTxt", null, false);
		menu.PromoCode = Label("PromoCode");
		var push = menu.gameObject.AddComponent<InitOneSig>();
		// The daily reward panel is one object, held by both Scene2Main and InitOneSig, and the
		// bonus label lives under it.
		push.dailyBonus = menu.DailyReward;
		push.cashManager = cash;
		push.DailyBonusAmount = Label("DailyBonusAmount", menu.DailyReward);
		menu.gameObject.AddComponent<AdInit>();
		Add<OneAudienceUnity>("OneAudience");
	}

	public static void LevelSelect()
	{
		var m = Add<StarLevelManager>("StarLevelManager");
		m.sound = new AudioClip();
		m.starLevel = new Text[21];
		m.Lock = new GameObject[21];
		m.LevelNo = new GameObject[21];
		// Each button i is named by its index and holds Stars, an inactive Lock and No. Entry i of
		// the three arrays therefore belongs to level i + 1, which is why Program reads
		// StarLevelManager/0/Stars for level 1.
		for (int i = 0; i < 21; i++)
		{
			var button = Add<Button>(i.ToString(), m.gameObject).gameObject;
			m.starLevel[i] = Label("Stars", button);
			m.Lock[i] = Obj("Lock", button, false);
			m.LevelNo[i] = Obj("No", button);
		}
		m.MissionUI = Obj("MissionUI");
		m.MissionUISprite = Add<Image>("MissionUISprite", m.MissionUI);
		m.LoadingTxt = Obj("LoadingTxt", null, false);
		m.playBtn = Obj("playBtn");
		m.StarCountAmount = Label("StarCountAmount");
	}

	public static void CarShop()
	{
		var cam = MainCamera();
		var cash = Cash();
		var m = Add<Scene4LevelManager>("Scene4LevelManager");
		m.sound = new AudioClip();
		m.cashManager = cash;
		m.buyCar = Obj("BuyCar", null, false);
		m.InsufficientVD = Obj("InsufficientVD", null, false);
		m.RefillPopUp = Obj("RefillPopUp", null, false);
		m.NeedHigherCar = Obj("NeedHigherCar", null, false);
		m.VDReq = Label("VDReq", m.buyCar);
		m.XPRem = Label("XPRem", m.buyCar);
		m.FuelAmount = Label("FuelAmount", m.RefillPopUp);
		// Prices are strings, index-aligned with CarNames. For example, Car_3 at index 2 needs
		// "10000" V$ and "40" XP.
		m.VDForCar = new[] { "0", "5000", "10000", "20000", "30000", "40000", "50000" };
		m.XPForCar = new[] { "0", "20", "40", "60", "80", "100", "120" };
		m.fuelBar = Add<Image>("FuelBar");
		m.DamageBar = Add<Image>("DamageBar");
		m.LoadingTxt = Obj("LoadingTxt", null, false);

		// The palette: a box in front of the camera whose texture holds eight colours in a row.
		m.colorPicker = Obj("ColorPanel", null, false);
		var picker = Add<ColorPicker>("ColorPicker", m.colorPicker);
		var palette = new Texture2D(8, 1);
		// Pixel x gets red x/7 and green 1 - x/7, so x = 0 is (0, 1, 0.5) and x = 7 is (1, 0,
		// 0.5).
		for (int x = 0; x < 8; x++) palette.SetPixel(x, 0, new Color(x / 7f, 1f - x / 7f, 0.5f));
		picker.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = palette };
		picker.gameObject.AddComponent<BoxCollider>();
		// Placed 10 units along z from the camera and scaled to 8 by 1. A ray straight ahead from
		// the camera hits the box's near z face, so the stub Raycast returns textureCoord.x
		// running from 0 at the left edge to 1 at the right, across the eight palette pixels.
		picker.transform.position = cam.transform.position + new Vector3(0f, 0f, 10f);
		picker.transform.localScale = new Vector3(8f, 1f, 0.1f);

		var select = Add<CarSelect>("CarSelect");
		m.carSelect = select;
		select.fuelBar = m.fuelBar;
		select.DamageBar = m.DamageBar;
		select.carForColor = picker;
		// Display names replace the underscore with a space, so Car_1 shows as "Car 1".
		select.carName = CarNames.Select(n => n.Replace('_', ' ')).ToArray();
		select.CarText = Label("CarText");
		var turntable = Obj("CarRotate");
		select.CARMeshObjs = CarNames.Select((n, i) =>
		{
			// One model per car, grouped under CarRotate, with only the first active. Each model's
			// CarBody material is named after the car, and Customizations.body points at that
			// CarBody.
			var car = Obj(n, turntable, i == 0);
			var body = Add<MeshRenderer>("CarBody", car);
			body.sharedMaterial = new Material { name = n };
			car.AddComponent<Customizations>().body = body.gameObject;
			return car;
		}).ToArray();

		var ads = Add<GetCoinsButton>("AddGo");
		// The rewarded-ad script sits on an object that also carries a Button.
		ads.gameObject.AddComponent<Button>();
		ads.sceneManager = m;
		ads.cashManager = cash;
	}

	public static void FreeVD()
	{
		var m = Add<Scene5FreeVD>("FreeVD");
		m.sound = new AudioClip();
		m.imageForPosting = new Texture2D(4, 4);
		m.dialog = Label("Dialog");
		m.cashManager = Cash();
		m.LoadingTxt = Obj("LoadingTxt", null, false);
	}

	public static void BuyVD()
	{
		var m = Add<Scene6LevelManager>("Buy");
		m.sound = new AudioClip();
		m.LoadingTxt = Obj("LoadingTxt", null, false);
		m.googleBilling = m.gameObject.AddComponent<GoogleBilling>();
		m.googleBilling.cashManager = Cash();
	}

	public static void Settings()
	{
		var m = Add<Scene7LevelManager>("Settings");
		m.sound = new AudioClip();
		m.SoundOnOff = new[] { new Sprite { name = "on" }, new Sprite { name = "off" } };
		m.soundBtn = Add<Image>("SoundBtn");
		m.CreditsUi = Obj("Credits", null, false);
		m.LoadingTxt = Obj("LoadingTxt", null, false);
	}

	public static void RateUs()
	{
		var m = Add<Scene8LevelManager>("RateUs");
		m.star1UI = Obj("Star1", null, false);
		m.star2UI = Obj("Star2", null, false);
	}

	/// <summary>A car as the levels' prefabs hold it: the kit's components and the children the scripts look up.</summary>
	public static GameObject Car(string name)
	{
		var car = Host.Prefab(name);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		car.AddComponent<VehicleController>();
		car.AddComponent<VehicleStandardInput>();
		// Random input is added but disabled, so only the standard input drives the player's car.
		car.AddComponent<VehicleRandomInput>().enabled = false;
		car.AddComponent<RigidbodyPause>();
		car.AddComponent<VehicleDamage>();
		var body = Add<MeshRenderer>("CarBody", car);
		body.sharedMaterial = new Material { name = name };
		car.AddComponent<Customizations>().body = body.gameObject;
		Obj("White_glow", car);
		// Touch looks the car up through its MainBody child, under myplayer.
		Add<BoxCollider>("MainBody", car);
		foreach (var child in new[] { "WaterMelon", "WaterMelon1", "WaterMelon2", "WaterMelon3", "WaterMelon4", "WaterMelon5", "LostTrigger1" })
			Add<BoxCollider>(child, car);
		return car;
	}

	/// <summary>A cop car: random input, and a front wheel that watches the player.</summary>
	public static GameObject CopCar()
	{
		var cop = Host.Prefab("Cop");
		cop.AddComponent<Rigidbody>();
		cop.AddComponent<VehicleStandardInput>();
		cop.AddComponent<VehicleRandomInput>().enabled = false;
		Add<CopWPLookAt>("CC_ME_Wheel_FR (1)", cop);
		Add<BoxCollider>("MainBody", cop);
		return cop;
	}

	/// <summary>Level1 to Level21: the LevelN object with its inspector references filled, and what it and its HitAndRunN look up.</summary>
	public static void Level(int n)
	{
		MainCamera();
		var cash = Cash();
		// The script type is found by name in the assembly that holds Level1, so Level1 to Level21
		// must each exist there.
		var type = typeof(Level1).Assembly.GetType("Level" + n);
		var level = Obj("Level" + n).AddComponent(type);
		// All seven cars are built for every level and go into the _cars field.
		var cars = CarNames.Select(Car).ToArray();
		int spawn = 0;
		// Only public fields whose current value is null are filled. Value-type fields are boxed
		// and never null, so they are always left alone, and reference fields that match no case
		// below stay null.
		foreach (var f in type.GetFields().Where(f => f.GetValue(level) == null))
		{
			object value = null;
			// carInUse and lightGLow are excluded from the GameObject case, so they stay null.
			if (f.FieldType == typeof(GameObject) && f.Name != "carInUse" && f.Name != "lightGLow")
				value = Obj(f.Name, null, !hidden.Contains(f.Name));
			else if (f.FieldType == typeof(Text))
				value = Label(f.Name);
			else if (f.FieldType == typeof(AudioClip))
				value = new AudioClip();
			else if (f.Name == "_cars")
				value = cars;
			else if (f.Name == "starparticle")
				value = Enumerable.Range(1, 3).Select(i => Obj("StarParticle" + i, null, false)).ToArray();
			else if (f.Name == "rock")
				value = Enumerable.Range(1, 3).Select(i => Host.Prefab("Rock" + i)).ToArray();
			else if (f.Name == "spawnPointRock")
				value = Enumerable.Range(1, 4).Select(i => Obj("RockSpawn" + i)).ToArray();
			else if (f.FieldType == typeof(VehicleFuelBar))
			{
				var bar = Add<VehicleFuelBar>("FuelBar");
				bar.verticle = bar.gameObject.AddComponent<Image>();
				bar.cashManager = cash.gameObject;
				value = bar;
			}
			// Only single GameObject fields named spawnPoint... are moved, placed 10 units apart
			// on x: the first at (10, 0, 0), the second at (20, 0, 0). spawnPointRock holds an
			// array, so the pattern skips it.
			if (f.Name.StartsWith("spawnPoint") && value is GameObject point) point.transform.position = new Vector3(10f * ++spawn, 0f, 0f);
			if (value != null) f.SetValue(level, value);
		}
		var fuelBar = (VehicleFuelBar)type.GetField("VFB").GetValue(level);
		// The ?. lets a level without a lossUI field leave lossUi null.
		fuelBar.lossUi = (GameObject)type.GetField("lossUI")?.GetValue(level);

		// The car controls: the control schemes and the buttons' handlers.
		var controls = (GameObject)type.GetField("CarControl").GetValue(level);
		// CarControl is the GameObject made for that field in the loop above; the three scheme
		// objects become its children.
		var scheme = controls.AddComponent<ControlSwitch>();
		scheme.tilt = Obj("Tilt", controls);
		scheme.steer = Obj("Steer", controls);
		scheme.slider = Obj("Slider", controls);
		controls.AddComponent<Controls>();

		// The fuel popups, and the rewarded-ad button that finds them by path.
		var fuel = Add<FuelDamage>("fuelDamage", Obj("FuelDamageBar", Obj("Canvas (1)")));
		fuel.cashManager = cash;
		fuel.InsufficientVD = Obj("InsufficientVD", fuel.gameObject, false);
		fuel.RefillPopUp = Obj("RefillPopUp", fuel.gameObject, false);
		fuel.RepairPopUp = Obj("RepairPopUp", fuel.gameObject, false);
		fuel.FuelAmount = Label("FuelAmount", fuel.RefillPopUp);
		// FuelDamage shares the level fuel bar's Image, so both scripts read and change one fill
		// amount.
		fuel.fuelBar = fuelBar.verticle;
		var ads = Add<GetCoinsButton>("AddGo");
		ads.gameObject.AddComponent<Button>();
		ads.cashManager = cash;
		ads.arrow1 = Obj("HintArrow1", null, false);
		ads.arrow2 = Obj("HintArrow2", null, false);

		// What the HitAndRunN scripts look up, the cops, the zones and the pickups.
		var copSpawn = Obj("SpawnCop");
		var cops = Add<copInstantiation>("copInstantiation");
		cops.carInUse = CopCar();
		cops.spawnPoint = copSpawn;
		Add<BoxCollider>("WinTrigger");
		Add<BoxCollider>("LostTrigger");
		// Every fifth level also gets a WP/WPTrigger pair and a WinLost object. Its LevelNWinLost
		// script's levelN field points at the level script: for n = 10, that is
		// Level10WinLost.level10.
		if (n == 5 || n == 10 || n == 15 || n == 20)
		{
			Obj("WPTrigger", Obj("WP"));
			var finish = Obj("WinLost");
			finish.AddComponent<BoxCollider>();
			var judge = finish.AddComponent(type.Assembly.GetType("Level" + n + "WinLost"));
			judge.GetType().GetField("level" + n).SetValue(judge, level);
		}
		// One label serves the star pickup twice, as its Text and as its starTxt object, and it is
		// the StarCount that Program prints.
		var hudStars = Label("StarCount");
		var star = Add<Star>("Star");
		star.gameObject.AddComponent<BoxCollider>();
		star.particleManager = Add<ParticleSystem>("StarParticles").gameObject;
		star.soundManager = Sound("StarSound");
		star.StarCount = hudStars;
		star.starTxt = hudStars.gameObject;
		var money = Add<Cash>("Cash");
		money.gameObject.AddComponent<MeshRenderer>();
		money.gameObject.AddComponent<BoxCollider>();
		money.cashManager = cash.gameObject;
		money.particleManager = Add<ParticleSystem>("CashParticles").gameObject;
		money.soundManager = Sound("CashSound");
	}

	/// <summary>The host reports that the player's car drove into the named zone.</summary>
	public static void Touch(string zone)
	{
		// This works only once the level has a car named myplayer. It reports that car's MainBody
		// box against the zone's first Collider, which is a BoxCollider for WinTrigger, Star and
		// Cash.
		var car = GameObject.Find("myplayer/MainBody").GetComponent<BoxCollider>();
		Host.Trigger(car, GameObject.Find(zone).GetComponent<Collider>());
	}
}
