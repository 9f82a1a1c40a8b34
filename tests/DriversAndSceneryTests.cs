using System.Collections.Generic;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriversAndSceneryTests : LevelKit
{
	[Fact]
	public void CarControlsReachThePlayersVehicleOnceItExists()
	{
		Host.Scene("Menu", () => Scenes.Add<Controls>("Buttons"));
		Open("Menu");
		// The menu's Controls stays unset until a level with the player's car exists, as
		// StartLevel provides.
		Assert.False(Find<Controls>("Buttons").setup);
		StartLevel(1);
		var controls = Find<Controls>("CarControl");
		Assert.True(controls.setup);
		var car = GameObject.Find("myplayer");
		// Yaw 30 with roll 120: reset and repair together must drop the roll but keep the yaw, so
		// eulerAngles comes back as (0, 30, 0).
		car.transform.rotation = Quaternion.Euler(0f, 30f, 120f);
		car.GetComponent<Rigidbody>().velocity = new Vector3(5f, 0f, 0f);
		car.GetComponent<VehicleDamage>().damage = 0.7f;
		controls.ResetVehicle();
		controls.RepairVehicle();
		Assert.Equal(new Vector3(0f, 30f, 0f), car.transform.eulerAngles);
		Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
		Assert.Equal(0f, car.GetComponent<VehicleDamage>().damage);
		controls.VehicleCamSwitch();
		Host.Frame();
		Assert.Equal((1, false), (Find<VehicleCameraController>("Main Camera").cameraMode, Find<VehicleCameraController>("Main Camera").camSwitch));
		var vehicle = car.GetComponent<VehicleController>();
		// Each toggle flips its aid, so one round turns all three on and a second round turns them
		// off again.
		controls.AbsToggle();
		controls.TcToggle();
		controls.EpsToggle();
		Assert.True(vehicle.absEnabled && vehicle.tcEnabled && vehicle.espEnabled);
		controls.AbsToggle();
		controls.TcToggle();
		controls.EpsToggle();
		Assert.False(vehicle.absEnabled || vehicle.tcEnabled || vehicle.espEnabled);
		controls.HandBrakeOn();
		Assert.True(car.GetComponent<VehicleStandardInput>().handBrake && car.GetComponent<VehicleStandardInput>().carIsReverse);
		controls.HandBrakeOff();
		Assert.False(car.GetComponent<VehicleStandardInput>().handBrake || car.GetComponent<VehicleStandardInput>().carIsReverse);
	}

	[Fact]
	public void TrafficManagerSpawnsFiveNamedCarsAtTheirSpawnPoints()
	{
		Host.Scene("Town", () =>
		{
			var traffic = Scenes.Add<TrafficManager>("TrafficManager");
			// Six spawn points at x = 7 i but only five prefabs, Bus1 to Bus5, so car i must land
			// on point i, e.g. trafficCar3 at (21, 0, 0).
			foreach (var i in Enumerable.Range(1, 6))
			{
				var point = Scenes.Obj("spawn" + i);
				point.transform.position = new Vector3(i * 7f, 0f, 0f);
				// GetField returns null for a public field that does not exist, and SetValue on
				// that null then throws.
				typeof(TrafficManager).GetField("spawnPoint" + i).SetValue(traffic, point);
				if (i < 6) typeof(TrafficManager).GetField("carInUse" + i).SetValue(traffic, Host.Prefab("Bus" + i));
			}
		});
		Open("Town");
		foreach (var i in Enumerable.Range(1, 5))
			Assert.Equal(new Vector3(i * 7f, 0f, 0f), GameObject.Find("trafficCar" + i).transform.position);
		Assert.Equal("trafficCar3", Find<TrafficManager>("TrafficManager").carInUse3.name);
	}

	/// <summary>A route's waypoints, tagged, along the x axis.</summary>
	static void Route(MonoBehaviour car, IEnumerable<int> numbers, string tag)
	{
		// Point i is placed at z = 100 + i, so along z rather than x, e.g. wp3 at (0, 0, 103), and
		// stored in the car's public field of the same name.
		foreach (var i in numbers)
		{
			var point = Scenes.Add<BoxCollider>("wp" + i);
			point.tag = tag;
			point.transform.position = new Vector3(0f, 0f, 100f + i);
			car.GetType().GetField("wp" + i).SetValue(car, point.transform);
		}
	}

	static int Wp(MonoBehaviour car) => (int)car.GetType().GetField("wp").GetValue(car);

	[Theory]
	[InlineData(typeof(TrafficWayPoint), 8, 1, 58, 51)]
	[InlineData(typeof(TrafficWayPoint1), 72, 51, 22, 1)]
	public void TrafficRoutesAdvanceOnTheirTriggersAtMostOnceASecondAndWrap(System.Type kind, int lastIn, int firstIn, int lastOut, int firstOut)
	{
		Host.Scene("Town", () => { });
		Open("Town");
		var car = (MonoBehaviour)Scenes.Add<BoxCollider>("Taxi").gameObject.AddComponent(kind);
		// For TrafficWayPoint (8, 1, 58, 51) these build wp1..wp8 and wp51..wp58; for
		// TrafficWayPoint1 (72, 51, 22, 1) they build wp1..wp22 and wp51..wp72.
		Route(car, Enumerable.Range(1, System.Math.Min(lastIn, lastOut)), "trafficIn");
		Route(car, Enumerable.Range(51, System.Math.Max(lastIn, lastOut) - 50), "trafficIn");
		var zone = Scenes.Add<BoxCollider>("Zone");
		zone.tag = "trafficIn";
		// From the last inward waypoint, one trafficIn contact wraps wp to the first; a second
		// contact at the same moment is ignored, and after 1.05 s another contact advances it by
		// one.
		car.GetType().GetField("wp").SetValue(car, lastIn);
		Host.Trigger(car.GetComponent<BoxCollider>(), zone);
		Assert.Equal(firstIn, Wp(car));
		Host.Trigger(car.GetComponent<BoxCollider>(), zone);
		Assert.Equal(firstIn, Wp(car));
		Host.Run(1.05f);
		Host.Trigger(car.GetComponent<BoxCollider>(), zone);
		Assert.Equal(firstIn + 1, Wp(car));
		// With the next waypoint moved to x = 100, 3 s of running must turn the car toward it;
		// facing +x is yaw 90 in Unity's axes.
		GameObject.Find("wp" + (firstIn + 1)).transform.position = new Vector3(100f, 0f, 0f);
		Host.Run(3f);
		Assert.InRange(car.transform.eulerAngles.y, 90f, 110f);

		// Once iAmOut is set, trafficIn contacts leave wp alone, and only a trafficOut contact
		// wraps lastOut to firstOut.
		car.GetType().GetField("iAmOut").SetValue(car, true);
		car.GetType().GetField("wp").SetValue(car, lastOut);
		Host.Run(1.05f);
		Host.Trigger(car.GetComponent<BoxCollider>(), zone);
		Assert.Equal(lastOut, Wp(car));
		zone.tag = "trafficOut";
		Host.Trigger(car.GetComponent<BoxCollider>(), zone);
		Assert.Equal(firstOut, Wp(car));
	}

	[Fact]
	public void WaypointMarkersStepWhenTheRivalsBodyEntersThem()
	{
		Host.Scene("Level11", () => { });
		Open("Level11");
		var rival = Scenes.Add<BoxCollider>("MainBody", Scenes.Obj("aiplayer"));
		var player = Scenes.Add<BoxCollider>("MainBody", Scenes.Obj("myplayer"));
		var marker = Scenes.Add<Waypoint2>("Marker");
		Route(marker, Enumerable.Range(1, 13), "Untagged");
		var marker3 = Scenes.Add<WaypointLevel3>("Marker3");
		foreach (var i in Enumerable.Range(1, 9)) typeof(WaypointLevel3).GetField("wp" + i).SetValue(marker3, GameObject.Find("wp" + i).transform);
		Host.Frame();
		Assert.Equal(new Vector3(0f, 0f, 101f), marker.transform.position);
		// marker gets both the player's and the rival's MainBody yet ends only one step on, at wp2
		// (z 102); marker3 also gets ColliderMesh and ends two steps on, at wp3.
		foreach (var m in new Collider[] { marker.gameObject.AddComponent<BoxCollider>(), marker3.gameObject.AddComponent<BoxCollider>() })
		{
			Host.Trigger(player, m);
			Host.Trigger(rival, m);
		}
		Host.Trigger(Scenes.Add<BoxCollider>("ColliderMesh"), marker3.GetComponent<BoxCollider>());
		Host.Frame();
		Assert.Equal((2, 3), (marker.wp, marker3.wp));
		Assert.Equal(new Vector3(0f, 0f, 102f), marker.transform.position);
		Assert.Equal(new Vector3(0f, 0f, 103f), marker3.transform.position);
	}

	[Fact]
	public void RivalSteeringIsClampedTo35Degrees()
	{
		StartLevel(5);
		var wheel = Scenes.Add<VehicleWPLookAt>("Wheel", GameObject.Find("aiplayer"));
		var target = GameObject.Find("WP/WPTrigger").transform;
		// A target at x 120 turns the wheel to the 35 degree cap and one at x -80 turns it to -35,
		// which the stub's wrapped angles report as 325.
		target.position = new Vector3(120f, 0f, 10f);
		Host.Frame();
		Assert.Equal(35f, wheel.transform.localEulerAngles.y, 2);
		target.position = new Vector3(-80f, 0f, 10f);
		Host.Frame();
		Assert.Equal(325f, wheel.transform.localEulerAngles.y, 2);
		target.position = new Vector3(30f, 0f, 100f);
		Host.Frame();
		Assert.InRange(wheel.transform.localEulerAngles.y, 1f, 34f);
	}

	[Fact]
	public void CopSteeringIsClampedAndACopLeftFarBehindIsReplacedEachTime()
	{
		StartLevel(1);
		Find<copInstantiation>("copInstantiation").spawnCop();
		var player = GameObject.Find("myplayer").transform;
		player.position = new Vector3(100f, 0f, 10f);
		Host.Frame();
		var cop = GameObject.Find("copCar");
		Assert.Equal(45f, cop.transform.Find("CC_ME_Wheel_FR (1)").localEulerAngles.y, 2);
		for (int i = 1; i <= 3; i++)
		{
			var left = cop;
			// Each round puts the spawn point at x = 190 i and the player at 200 i, e.g. 380 and
			// 400 in round 2; two frames must replace the old cop at the spawn point.
			GameObject.Find("SpawnCop").transform.position = new Vector3(190f * i, 0f, 0f);
			player.position = new Vector3(200f * i, 0f, 0f);
			Host.Frames(2);
			// The stub's == counts a destroyed object as null, so this check sees the old cop's
			// removal.
			Assert.True(left == null);
			cop = GameObject.Find("copCar");
			Assert.Equal(new Vector3(190f * i, 0f, 0f), cop.transform.position);
			Assert.True(cop.GetComponent<VehicleRandomInput>().enabled);
			Assert.False(cop.GetComponent<VehicleStandardInput>().enabled);
		}
	}

	[Fact]
	public void NetWheelsHideUnlessUnderAPlayerRivalOrCop()
	{
		Host.Scene("Yard", () =>
		{
			// Truck and aiplayer each get Wheels with NetwheelFix and a Tyre below it;
			// FindObjectsOfType lists only active components, so a hidden Tyre drops out whether
			// it was deactivated or destroyed.
			foreach (var root in new[] { "Truck", "aiplayer" })
				Scenes.Obj("Tyre", Scenes.Add<NetwheelFix>("Wheels", Scenes.Obj(root)).gameObject);
		});
		Open("Yard");
		Assert.Equal(new[] { "aiplayer" }, Object.FindObjectsOfType<Transform>().Where(t => t.name == "Tyre").Select(t => t.root.name));
	}

	[Fact]
	public void TweenedSceneryMovesAndCallsBackByName()
	{
		Host.Scene("Park", () =>
		{
			Scenes.Add<Arrow>("Arrow");
			var bands = Scenes.Add<MoveIn>("Bands");
			bands.upperBand = Scenes.Obj("Upper");
			bands.lowerBand = Scenes.Obj("Lower");
			Scenes.Add<MoveLeftRight>("Sign");
			Scenes.Add<WaterUpDown>("Water");
			Scenes.Add<WaterUpDown1>("Water1");
		});
		Open("Park");
		// Checks fall at cumulative times 1.1, 2.6, 3.0, 5.9 and 30.1 s, so each window assumes
		// every tween before it has finished and handed on through its oncomplete callback.
		Host.Run(1.1f);
		Assert.Equal(-39f, GameObject.Find("Upper").transform.position.y, 3);
		Assert.Equal(-39f, GameObject.Find("Lower").transform.position.y, 3);
		Host.Run(1.5f);
		Assert.InRange(GameObject.Find("Sign").transform.position.y, -1f, -0.9f);
		Host.Run(0.4f);
		Assert.InRange(GameObject.Find("Water").transform.position.z, 0.45f, 0.5f);
		Assert.InRange(GameObject.Find("Water1").transform.position.y, -0.5f, -0.45f);
		Host.Run(2.9f);
		Assert.InRange(GameObject.Find("Water").transform.position.z, 0f, 0.05f);
		Assert.InRange(GameObject.Find("Water1").transform.position.y, -0.05f, 0f);
		Assert.InRange(GameObject.Find("Sign").transform.position.y, -0.5f, 0f);
		Assert.InRange(GameObject.Find("Arrow").transform.position.x, 32f, 35f);
		Host.Run(24.2f);
		Assert.InRange(GameObject.Find("Arrow").transform.position.x, -88f, -87f);
		Assert.Equal(19f, GameObject.Find("Arrow").transform.position.y);
	}

	[Fact]
	public void PerFrameMoversAndRotatorsTurnAsTheirCodeSays()
	{
		Host.Scene("Sky", () =>
		{
			Scenes.Add<MoveForward>("Bus");
			Scenes.Add<TrainLookAt>("Train");
			Scenes.Add<TrainLookAt>("Cloud");
			Scenes.Add<Rotation>("Fan").rotSpeed = 90f;
			Scenes.Add<Rotation2>("Mill").rotSpeed = 90f;
			Scenes.Add<TireRotation>("Tyre");
			Scenes.Add<Flight>("Plane").i = 1;
			Scenes.Add<ArrowPointer>("Pointer").winningPoint = Scenes.Obj("Goal").transform;
			GameObject.Find("Goal").transform.position = new Vector3(-10f, 0f, 0f);
		});
		Open("Sky");
		// After 59 frames, Bus and Cloud have moved 30 along x and z; TrainLookAt has left the
		// Cloud unturned, while the Train's roll stays within 20 degrees of level.
		Host.Frames(59);
		Assert.Equal(30f, GameObject.Find("Bus").transform.position.x, 3);
		Assert.Equal(30f, GameObject.Find("Cloud").transform.position.z, 3);
		Assert.Equal(Quaternion.identity.eulerAngles, GameObject.Find("Cloud").transform.eulerAngles);
		var roll = GameObject.Find("Train").transform.eulerAngles.z;
		Assert.True(roll <= 20f || roll >= 340f);
		// The Pointer faces the goal at x -10, which is yaw -90, and wrapped angles report that as
		// 270.
		Assert.Equal(90f, GameObject.Find("Fan").transform.eulerAngles.y, 1);
		Assert.Equal(90f, GameObject.Find("Mill").transform.eulerAngles.x, 0);
		Assert.Equal(120f, GameObject.Find("Tyre").transform.eulerAngles.z, 1);
		Assert.Equal(270f, GameObject.Find("Pointer").transform.eulerAngles.y, 1);
		Host.Run(1.9f);
		// By 1.9 s the Plane banks a few degrees one way, and 3 s later it has passed level to the
		// other side, shown as 353..359.9.
		Assert.InRange(GameObject.Find("Plane").transform.eulerAngles.z, 0.5f, 7f);
		Host.Run(3f);
		Assert.InRange(GameObject.Find("Plane").transform.eulerAngles.z, 353f, 359.9f);
	}

	[Fact]
	public void ShakeSparksWallSoundGradientParticlesAndScreen()
	{
		// Screen.sleepTimeout is static, so it is cleared first to make the NeverSleep check prove
		// that ScreenAlwaysOn set it.
		Screen.sleepTimeout = 0;
		Host.Scene("Fx", () =>
		{
			var shake = Scenes.Add<CameraShake>("Cam");
			shake.shake = 1f;
			Scenes.Add<SparkSelfDestory>("Spark");
			Scenes.Add<SparkSelfDestory>("Spark", Scenes.Obj("myplayer"));
			Scenes.Add<AudioSource>("Wall").gameObject.AddComponent<WallFall>().sound = new AudioClip();
			Scenes.Add<ParticleSystemRenderer>("Smoke").gameObject.AddComponent<ParticleCamera>();
			Scenes.Add<ScreenAlwaysOn>("Screen");
		});
		Open("Fx");
		var cam = GameObject.Find("Cam").transform;
		// While shaking, the camera sits off its rest point by at most 0.7; by 1.05 s shake is 0
		// and the offset is gone.
		Assert.InRange(cam.localPosition.magnitude, 0.0001f, 0.7f);
		Host.Run(1.05f);
		Assert.Equal(0f, Find<CameraShake>("Cam").shake);
		Assert.Equal(Vector3.zero, cam.localPosition);
		Assert.Equal("myplayer", Object.FindObjectsOfType<SparkSelfDestory>().Single().transform.root.name);

		var wall = Find<AudioSource>("Wall");
		wall.gameObject.AddComponent<BoxCollider>();
		// Only a contact from Trigger1 (4) plays the wall's sound; a contact from Trigger1 (3)
		// plays nothing.
		Host.Trigger(Scenes.Add<BoxCollider>("Trigger1 (3)"), wall.GetComponent<BoxCollider>());
		Assert.Empty(wall.oneShots);
		Host.Trigger(Scenes.Add<BoxCollider>("Trigger1 (4)"), wall.GetComponent<BoxCollider>());
		Assert.Single(wall.oneShots);
		Assert.Equal("Particles", Find<ParticleSystemRenderer>("Smoke").sortingLayerName);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

		var label = Scenes.Add<Gradient1>("Title");
		var quad = new VertexHelper();
		foreach (var y in new[] { 0f, 40f, 40f, 10f }) quad.AddVert(new UIVertex { position = new Vector3(0f, y, 0f) });
		quad.AddTriangle(0, 1, 2);
		quad.AddTriangle(2, 3, 0);
		label.ModifyMesh(quad);
		var colours = new List<UIVertex>();
		quad.GetUIVertexStream(colours);
		Assert.Equal(6, colours.Count);
		// Red follows height over 0..40: y 10 gives 10/40 of 255, which is 63.75, truncated to 63,
		// and both vertices at y 40 give 255.
		Assert.Equal(new byte[] { 0, 255, 255, 63 }, Enumerable.Range(0, 4).Select(i =>
		{
			var v = new UIVertex();
			quad.PopulateUIVertex(ref v, i);
			return v.color.r;
		}));
	}
}
