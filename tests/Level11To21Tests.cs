/*
 * Level tests for missions 11 to 21 start a level, add or position the scene objects a check
 * needs, then advance simulated time with Host.Frame and Host.Run. Results are read from active
 * objects, shown text and the EarnedVDollar setting. Helicopter and Carry build the helicopter
 * hierarchy and seat the car on its carrier; the helicopter tests call them after StartLevel and
 * before the flight script runs. Across these checks a loss pays 50 and the helicopter win pays
 * 500.
 */
using UnityEngine;
using Xunit;

public class Level11To21Tests : LevelKit
{
	[Fact]
	public void Level11PassengerPickUpStartsTheCountdownTurnsTheArrowAndTimeOutLoses()
	{
		StartLevel(11);
		var level = Level<Level11>();
		var arrow = Scenes.Add<ArrowPointerLvl11>("Arrow11");
		arrow.manager = level;
		arrow.firstPoint = Scenes.Obj("Passenger").transform;
		arrow.firstPoint.position = new Vector3(0f, 0f, 50f);
		arrow.winningPoint = Scenes.Obj("Hospital").transform;
		arrow.winningPoint.position = new Vector3(50f, 0f, 0f);
		Host.Frame();
		// The passenger at (0, 0, 50) lies straight along +z, so before pick-up the arrow's yaw is
		// 0; once PickBoy runs it aims at the hospital at (50, 0, 0) and reads 90.
		Assert.Equal(0f, arrow.transform.eulerAngles.y, 2);
		var zone = Scenes.Add<BoxCollider>("PickTrigger");
		Scenes.Touch("PickTrigger");
		Assert.True(Active("PickBtn"));
		Host.TriggerExit(Find<BoxCollider>("myplayer/MainBody"), zone);
		Assert.False(Active("PickBtn"));
		Scenes.Touch("PickTrigger");
		level.PickBoy();
		Host.Frames(2);
		Assert.False(Active("PickBtn") || Active("Destroy1") || Active("Destroy4"));
		Assert.Equal(90f, arrow.transform.eulerAngles.y, 2);
		// Thirty seconds after pick-up the timer reads 02 : 30, so the countdown starts at 180 s;
		// another 150.1 s takes it past zero, where it shows "0" and the loss pays 50.
		Host.Run(30f);
		Assert.StartsWith("02 : 30", Shown("Timer"));
		Assert.False(Active("lossUI"));
		Host.Run(150.1f);
		Assert.Equal("0", Shown("Timer"));
		Assert.True(Active("lossUI"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
	}

	[Fact]
	public void Level12SecondPassengerZoneShowsItsOwnButtonAndEachLegHasNinetySeconds()
	{
		StartLevel(12);
		var level = Level<Level12>();
		foreach (var zone in new[] { "PickTrigger", "DropTrigger", "PickTrigger (1)" }) Scenes.Add<BoxCollider>(zone);
		Scenes.Touch("PickTrigger");
		level.PickBoy();
		Host.Run(60f);
		Scenes.Touch("DropTrigger");
		Assert.True(Active("DropBtn"));
		// Dropping the boy shows Destroy8 and hides the drop button, Destroy5 and the timer until
		// the next pick-up.
		level.DropBoy();
		Host.Frame();
		Assert.True(Active("Destroy8"));
		Assert.False(Active("DropBtn") || Active("Destroy5") || Active("Timer"));
		Scenes.Touch("PickTrigger (1)");
		Assert.True(Active("PickBtn2"));
		level.PickGirl();
		// The girl's leg gets its own ninety seconds from PickGirl: 89 s leaves the level running
		// and 90.1 s loses.
		Host.Run(89f);
		Assert.False(Active("Destroy9") || Active("lossUI"));
		Host.Run(1.1f);
		Assert.True(Active("lossUI"));
	}

	/// <summary>A helicopter as the scene holds it: HeliParent/Heli/TranfromForCar, the car's carrier.</summary>
	static (GameObject heli, BoxCollider carrier) Helicopter()
	{
		// Heli carries a collider of its own so the flight triggers can be reported against it,
		// while the child TranfromForCar with HeliTrigger is where the car attaches.
		var heli = Scenes.Obj("Heli", Scenes.Obj("HeliParent"));
		heli.AddComponent<BoxCollider>();
		var carrier = Scenes.Add<BoxCollider>("TranfromForCar", heli);
		carrier.gameObject.AddComponent<HeliTrigger>();
		return (heli, carrier);
	}

	static void Carry(BoxCollider carrier)
	{
		// Carry waits 1.1 s, then reports the car's root collider entering the carrier trigger;
		// callers then expect the car under HeliParent/Heli/TranfromForCar.
		Host.Run(1.1f);
		Host.Trigger(Find<BoxCollider>("myplayer"), carrier);
	}

	[Fact]
	public void Level12HelicopterWinsWhenItStillCarriesTheCarAndLosesOtherwise()
	{
		// The same flight runs once with the car aboard and once without; EarnedVDollar is zeroed
		// on each pass so the 500 or 50 payout belongs to that pass.
		foreach (var carried in new[] { true, false })
		{
			PlayerPrefs.SetInt("EarnedVDollar", 0);
			StartLevel(12);
			var (heli, carrier) = Helicopter();
			var flight = heli.AddComponent<HeloForward>();
			flight.MainScript = Level<Level12>();
			flight.destroy1 = Scenes.Obj("Bridge");
			if (carried) Carry(carrier);
			Host.Frame();
			Assert.Equal(carried, Active("HeliParent/Heli/TranfromForCar/myplayer"));
			var z = heli.transform.position.z;
			// HeliUpTrigger sets HeliUp, lifts the helicopter above y 0 while it moves forward
			// along z, and deactivates the object held in destroy1.
			Host.Trigger(heli.GetComponent<BoxCollider>(), Scenes.Add<BoxCollider>("HeliUpTrigger"));
			Host.Frame();
			Assert.True(flight.HeliUp && heli.transform.position.y > 0f && heli.transform.position.z > z);
			Assert.False(Active("Bridge"));
			// LoseTrigger judges the flight by whether the car is still parented under the
			// carrier: won with 500 if so, lost with 50 if not.
			Host.Trigger(heli.GetComponent<BoxCollider>(), Scenes.Add<BoxCollider>("LoseTrigger"));
			Host.Frame();
			Assert.Equal(carried, Active("wonUI"));
			Assert.Equal(!carried, Active("lossUI"));
			Assert.Equal(carried ? 500 : 50, PlayerPrefs.GetInt("EarnedVDollar"));
		}
	}

	[Fact]
	public void Level13HelicopterCarriesAndDropsTheCarTheTrainFollowsItsPathAndAWatermelonLoses()
	{
		StartLevel(13);
		Assert.True(Active("myplayer/LostTrigger1") && Active("myplayer/WaterMelon2"));
		var path = Scenes.Add<iTweenPath>("Path");
		path.pathName = "TrainPath";
		// The nodes turn a right angle: the first leg runs along +x (yaw 90) and the second along
		// +z (yaw 0), which the later angle checks rely on.
		path.nodes.AddRange(new[] { new Vector3(0f, 0f, 0f), new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 10f) });
		var train = Scenes.Add<ItweenPathLv13>("Train");
		train.TrainPath = "TrainPath";
		train.trainStartTime = 0.5f;
		var (heli, carrier) = Helicopter();
		var flight = heli.AddComponent<HeliForward2>();
		// The flight script stays off until the car is seated, so within its first 0.3 s it finds
		// the car and stores it in myCar.
		flight.enabled = false;
		Carry(carrier);
		var car = GameObject.Find("myplayer");
		Assert.True(car.GetComponent<Rigidbody>().isKinematic);
		flight.enabled = true;
		Host.Run(0.3f);
		Assert.Equal(car, flight.myCar);
		var z = car.transform.position.z;
		Host.Run(1f);
		Assert.True(car.transform.position.z > z + 20f);
		// DropTrigger unparents the car and makes its Rigidbody non-kinematic again, handing it
		// back to physics.
		Host.Trigger(heli.GetComponent<BoxCollider>(), Scenes.Add<BoxCollider>("DropTrigger"));
		Assert.Null(car.transform.parent);
		Assert.False(car.GetComponent<Rigidbody>().isKinematic);

		Assert.Equal(90f, train.transform.eulerAngles.y, 1);
		// After 14 s the train has reached the corner at x 10, and after 15.5 s more it rests on
		// the last node facing yaw 0.
		Host.Run(14f);
		Assert.Equal(10f, train.transform.position.x, 3);
		Assert.InRange(train.transform.position.z, 0f, 1f);
		Host.Run(15.5f);
		Assert.Equal(new Vector3(10f, 0f, 10f), train.transform.position);
		Assert.Equal(0f, train.transform.eulerAngles.y, 1);

		var melon = Scenes.Add<BoxCollider>("Watermelon");
		melon.gameObject.AddComponent<WatermelonTrigger>();
		Host.Frame();
		Host.Trigger(melon, Find<BoxCollider>("myplayer/LostTrigger1"));
		Host.Frame();
		Assert.True(Active("lossUI"));
	}

	[Theory]
	[InlineData(11)] [InlineData(15)]
	public void AmbulanceFollowsItsRouteOneWaypointASecond(int n)
	{
		StartLevel(n);
		var body = Scenes.Add<BoxCollider>("Ambulance");
		var points = new Transform[5];
		for (int i = 1; i < 5; i++)
		{
			points[i] = Scenes.Add<BoxCollider>("WP" + i).transform;
			points[i].tag = "AMBTag";
			points[i].position = new Vector3(100f * i, 0f, 0f);
		}
		// Level 11 uses Ambulance and level 15 Ambulance1; the fields are set by name through
		// reflection, so both types need public fields wp1 to wp4, wp and MainScript.
		var route = n == 11 ? (MonoBehaviour)body.gameObject.AddComponent<Ambulance>() : body.gameObject.AddComponent<Ambulance1>();
		foreach (var i in new[] { 1, 2, 3, 4 }) route.GetType().GetField("wp" + i).SetValue(route, points[i]);
		route.GetType().GetField("wp").SetValue(route, 1);
		route.GetType().GetField("MainScript").SetValue(route, n == 11 ? (object)Level<Level11>() : Level<Level15>());
		Host.Frames(2);
		// Five seconds on, the ambulance faces WP1 at (100, 0, 0), a yaw near 90.
		Host.Run(5f);
		Assert.InRange(body.transform.eulerAngles.y, 80f, 100f);
		Host.Trigger(body, points[1].GetComponent<BoxCollider>());
		// Reaching WP1 twice at the same instant advances wp only to 2; after 1.05 s WP2 advances
		// it to 3, one waypoint a second.
		Host.Trigger(body, points[1].GetComponent<BoxCollider>());
		Assert.Equal(2, route.GetType().GetField("wp").GetValue(route));
		Host.Run(1.05f);
		Host.Trigger(body, points[2].GetComponent<BoxCollider>());
		Assert.Equal(3, route.GetType().GetField("wp").GetValue(route));
		if (n == 11)
		{
			Host.Trigger(body, Scenes.Add<BoxCollider>("WP1 (8)"));
			Assert.True(Active("lossUI"));
		}
	}

	[Theory]
	[InlineData(16)] [InlineData(21)]
	public void HittingTrafficLoses(int n)
	{
		StartLevel(n);
		var other = Scenes.Add<BoxCollider>("Bus");
		// An untagged Bus is harmless; after separating, the same body tagged "traffic" ends the
		// level with the 50 loss payout.
		Host.Collide(Find<BoxCollider>("myplayer/MainBody"), other, Vector3.forward, Vector3.zero);
		Assert.False(Active("lossUI"));
		Host.Separate(Find<BoxCollider>("myplayer/MainBody"), other);
		other.tag = "traffic";
		Host.Collide(Find<BoxCollider>("myplayer/MainBody"), other, Vector3.forward, Vector3.zero);
		Assert.True(Active("lossUI"));
		Assert.Equal(50, PlayerPrefs.GetInt("EarnedVDollar"));
	}
}
