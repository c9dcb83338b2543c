/*
 * Tests the carTrigger loading zones and the pickzone moorings. Scene builds a whole level: the
 * ship "player" with bow, arrow and hold, spawners, UI, the fork slider, a control camera with 20
 * help children, a hook, objectives, the crane, and a zone under a named destinations parent. It
 * then steps one frame. Enter keeps the cargo in the zone for 2 seconds, and loading is checked on
 * the frame after. Mooring sails a ship into a pickzone the same way. Cargo builds cargo in its
 * free or loaded form.
 */
using UnityEngine;
using Xunit;

namespace Tests {
	public class LoadingTests : SceneTest {
		Transform player, lifter, truck, cargo, hold;
		carTrigger zone;
		Objectives level;

		/// <summary>Cargo as it stands on the quay (with its physics) or in the ship's hold (without): wheels, an axle body and a frame of joints.</summary>
		static Transform Cargo(string tag, bool loaded = false, Transform parent = null) {
			// Named after its tag and tagged with it. Loaded cargo has its colliders off and no
			// rigidbodies.
			GameObject o = Make(tag + "Cargo", parent, tag);
			Box(o).enabled = !loaded;
			if (!loaded) o.AddComponent<Rigidbody>();
			// Packages get only an Animation. Other cargo gets a things script, an axle under
			// "wheels" (child 0) and two joint boxes under "frame" (child 1), the paths the
			// asserts read.
			if (tag == "pakage") {
				o.AddComponent<Animation>().enabled = !loaded;
				return o.transform;
			}
			o.AddComponent<things>().enabled = !loaded;
			GameObject axle = Make("axle", Make("wheels", o.transform).transform);
			if (!loaded) axle.AddComponent<Rigidbody>();
			GameObject joints = Make("joints", Make("frame", o.transform).transform);
			Box(joints, 0.5f).enabled = !loaded;
			Box(joints, 0.5f).enabled = !loaded;
			return o.transform;
		}

		/// <summary>A loading zone for one cargo on a level with the ship, the forklift, the crane truck and the objects the zone looks up.</summary>
		carTrigger Scene(string tag, string next, string destinations = "Destinations") {
			player = Make("player").transform;
			Make("bow", player);
			Make("shipArrow", player).AddComponent<arrow>().gameObject.SetActive(false);
			hold = Make("hold", player).transform;
			player.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			Make("forkSpawner").transform.position = new Vector3(50, 0, 0);
			Make("truckSpawner").transform.position = new Vector3(60, 0, 0);
			Make("UIController").AddComponent<UIController>();
			// The slider's sound starts playing so the package test can check that loading stops
			// it.
			Make("pivot").AddComponent<sliderScript>().gameObject.AddComponent<AudioSource>().isPlaying = true;
			Transform cnCam = Make("CNControlCamera").transform;
			cnCam.gameObject.AddComponent<touchrace>();
			// Twenty hidden help children. On Level1 the test expects child 19 shown and later
			// removed.
			for (int i = 0; i < 20; i++) Make("help", cnCam).SetActive(false);
			HookModified hook = Make("hook").AddComponent<HookModified>();
			// A loaded package is expected to set this back to true.
			hook.changeOnce = false;
			hook.transform.position = new Vector3(1000, 0, 0);
			level = Objectives(Make("goal1").transform, Make("goal2").transform);
			lifter = level.lifter;
			truck = level.truck;
			// Loaded "Things" are expected to set this to true.
			lifter.gameObject.AddComponent<testing>().ChangeOnce = false;
			Transform crane = Make("crane", Make("body", truck).transform).transform;
			// A loaded package is expected to turn the crane back to 0.
			crane.gameObject.AddComponent<craneController>().yRotation = 40;
			Make("hookBlock", Make("rope", Make("boom", crane).transform).transform);
			// The vehicle that takes over: none, the lifter or truck camera, or a new object named
			// next.
			GameObject nextObject = next == null ? null : next == "LifterCam" ? level.lifterCam.gameObject : next == "Truck Camera" ? level.truckCam.gameObject : Make(next);

			// The zone's grandparent is named destinations. Under "Final Destinations" nothing is
			// loaded.
			zone = Make("zone", Make("zones", Make(destinations).transform).transform).AddComponent<carTrigger>();
			Box(zone.gameObject, 4, true);
			cargo = Cargo(tag);
			// Start outside the zone, whose box is 4 across at the origin.
			cargo.position = new Vector3(10, 0, 0);
			zone.triggerFor = cargo;
			zone.player = player;
			zone.lifter = lifter;
			zone.truck = truck;
			zone.cnCam = cnCam;
			zone.carCams = new[] { Make("carCam").transform };
			zone.bridges = Make("bridges").transform;
			Make("bridge1", zone.bridges);
			Make("bridge2", zone.bridges);
			zone.steering = Make("steering").transform;
			zone.steering.gameObject.AddComponent<Rotation>();
			zone.sterrShip = new Texture2D();
			zone.nextObject = nextObject == null ? null : nextObject.transform;
			zone.nextTrigger = Make("nextTrigger").transform;
			zone.activeControls = new[] { Make("on").transform };
			zone.deactiveControls = new[] { Make("off").transform };
			// Hidden until the zone switches them on.
			foreach (GameObject hidden in new[] { nextObject, zone.nextTrigger.gameObject, zone.activeControls[0].gameObject })
				if (hidden != null) hidden.SetActive(false);
			Host.Frame(0.25f);
			return zone;
		}

		void Enter() {
			cargo.position = zone.transform.position;
			Host.Frame(0.25f);
			// One 0.25 frame plus 1.75 seconds makes 2 seconds inside. Loading shows on the
			// following frame.
			Run(1.75f);
		}

		void AssertNextTakesOver(string controls) {
			Assert.False(zone.carCams[0].gameObject.activeSelf);
			Assert.True(zone.nextObject.gameObject.activeSelf);
			Assert.True(zone.nextTrigger.gameObject.activeSelf);
			Assert.Same(level.objectives[0], level.arrow.GetComponent<arrow>().goal);
			Assert.Equal(controls, PlayerPrefs.GetString("controls"));
			Assert.True(zone.activeControls[0].gameObject.activeSelf);
			Assert.False(zone.deactiveControls[0].gameObject.activeSelf);
		}

		[Theory]
		[InlineData("Truck Camera", "truck")]
		[InlineData("LifterCam", "lifter")]
		public void ThingsStayingTwoSecondsAreLoadedAndTheNextVehicleTakesOver(string next, string controls) {
			Scene("Things", next);
			Enter();
			// At exactly 2 seconds the cargo is still free. One frame later it is in the hold with
			// its physics and colliders off.
			Assert.Null(cargo.parent);
			Host.Frame(0.25f);
			Assert.Same(hold, cargo.parent);
			Assert.False(cargo.GetComponent<things>().enabled);
			Assert.False(cargo.GetComponent<BoxCollider>().enabled);
			Assert.Null(cargo.rigidbody);
			Assert.Null(cargo.GetChild(0).GetChild(0).rigidbody);
			Assert.All(cargo.GetChild(1).GetChild(0).GetComponents<BoxCollider>(), b => Assert.False(b.enabled));
			Assert.True(lifter.GetComponent<testing>().ChangeOnce);
			AssertNextTakesOver(controls);
			// When the truck takes over, the lifter goes to the fork spawner at x 50. When the
			// lifter does, it stays at 0.
			Assert.Equal(next == "Truck Camera" ? 50 : 0, lifter.position.x);
			// The zones parent is hidden once loading is done.
			Assert.False(zone.transform.parent.gameObject.activeSelf);
		}

		[Fact]
		public void LeavingSoonerLoadsNothing() {
			Scene("Things", "Truck Camera");
			// One second inside and then out: even after three more seconds nothing loads and no
			// controls are stored.
			cargo.position = zone.transform.position;
			Run(1);
			cargo.position = new Vector3(10, 0, 0);
			Run(3);
			Assert.Null(cargo.parent);
			Assert.Equal("", PlayerPrefs.GetString("controls"));
		}

		[Fact]
		public void PackageLoadedHandsTheShipOver() {
			Scene("pakage", "Main Camera");
			// Both axes are expected to be zeroed by the hand-over.
			PlayerPrefs.SetFloat("xaxis", 3);
			PlayerPrefs.SetFloat("yaxis", 3);
			Enter();
			Host.Frame(0.25f);
			Assert.Same(hold, cargo.parent);
			Assert.False(cargo.GetComponent<Animation>().enabled);
			Assert.Equal(2, cargo.gameObject.layer);
			Assert.Null(cargo.rigidbody);
			Assert.True(GameObject.Find("hook").GetComponent<HookModified>().changeOnce);
			AssertNextTakesOver("ship");
			Assert.Equal(0, PlayerPrefs.GetFloat("xaxis") + PlayerPrefs.GetFloat("yaxis"));
			Assert.False(GameObject.Find("pivot").GetComponent<AudioSource>().isPlaying);
			// Both vehicles go to their spawners, at x 50 and 60.
			Assert.Equal(50, lifter.position.x);
			Assert.Equal(60, truck.position.x);
			Assert.Equal(0, truck.GetChild(1).GetChild(0).GetComponent<craneController>().yRotation);
			// Child 1 is the ship's arrow, which now points at nextTrigger.
			Assert.Same(zone.nextTrigger, player.GetChild(1).GetComponent<arrow>().goal);
			Assert.True(player.GetChild(1).gameObject.activeSelf);
			Assert.False(player.rigidbody.isKinematic);
			Assert.Same(zone.sterrShip, zone.steering.GetComponent<Rotation>().touchRectTexture);
			Assert.False(zone.bridges.GetChild(0).gameObject.activeSelf || zone.bridges.GetChild(1).gameObject.activeSelf);
			Assert.True(GameObject.Find("CNControlCamera").GetComponent<touchrace>().play);
		}

		[Theory]
		[InlineData("Destinations", "Win")]
		[InlineData("Final Destinations", "")]
		public void LastZoneWinsTheRoundAndFinalDestinationsDoNothing(string destinations, string outcome) {
			// No next vehicle, so only the destinations name decides the outcome.
			Scene("pakage", null, destinations);
			Enter();
			Host.Frame(0.25f);
			Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
			// Cargo is loaded only under "Destinations".
			Assert.Equal(outcome == "Win", cargo.parent == hold);
		}

		[Fact]
		public void OnLevel1HelpShowsForSevenSecondsAndTheObjectiveAdvancesOnceInFiveSeconds() {
			Application.loadedLevelName = "Level1";
			Scene("pakage", "Truck Camera");
			Transform cnCam = zone.cnCam;
			Enter();
			Host.Frame(0.25f);
			Assert.True(cnCam.GetChild(19).gameObject.activeSelf);
			// Leave and enter again: the second entry does not move the goal again.
			cargo.position = new Vector3(10, 0, 0);
			Host.Frame(0.25f);
			Enter();
			Host.Frame(0.25f);
			Assert.Same(level.objectives[0], level.arrow.GetComponent<arrow>().goal);
			Assert.True(zone.transform.parent.gameObject.activeSelf);
			// This is 7 seconds after the first load frame. The help child is gone, leaving 19,
			// and the zones are hidden.
			Run(4.5f);
			Assert.Equal(19, cnCam.childCount);
			Assert.False(zone.transform.parent.gameObject.activeSelf);
		}

		/// <summary>A mooring zone, the ship sailing into it, and the cargo carried on the ship.</summary>
		pickzone Mooring(string name, string vehicleCamera, bool finish = false) {
			// The ship, tagged "Player", starts at x 20, away from the zone at the origin.
			pickzone mooring = Make(name).AddComponent<pickzone>();
			Box(mooring.gameObject, 4, true);
			mooring.finishLevel = finish;
			mooring.ship = Make("ship", null, "Player").transform;
			mooring.ship.position = new Vector3(20, 0, 0);
			Box(mooring.ship.gameObject);
			mooring.ship.gameObject.AddComponent<Rigidbody>();
			Make("bow", mooring.ship);
			Make("shipArrow", mooring.ship);
			mooring.shipCam = Make("shipCam").transform;
			mooring.activeCam = Make(vehicleCamera).transform;
			mooring.cars = Make("cars").transform;
			// Cargo on the ship: loaded "Things", a car and a loaded package on layer 2.
			Cargo("Things", true, mooring.cars);
			Make("car", mooring.cars, "car");
			Cargo("pakage", true, mooring.cars).gameObject.layer = 2;
			mooring.thingParent = Make("things").transform;
			mooring.pakageParent = Make("packages").transform;
			// A waiting child, so the freed package becomes child 1.
			Make("waiting", mooring.pakageParent);
			mooring.bridges = Make("bridges").transform;
			Make("bridge1", mooring.bridges);
			Make("bridge2", mooring.bridges);
			mooring.steering = Make("steering").transform;
			mooring.steering.gameObject.AddComponent<Rotation>();
			mooring.sterrCar = new Texture2D();
			mooring.nextTrigger = Make("nextTrigger").transform;
			mooring.deactiveControlles = new[] { Make("off").transform };
			mooring.ActiveControlles = new[] { Make("on").transform };
			// Hidden until the ship moors.
			foreach (Transform hidden in new[] { mooring.activeCam, mooring.bridges.GetChild(0), mooring.bridges.GetChild(1), mooring.nextTrigger, mooring.ActiveControlles[0] })
				hidden.gameObject.SetActive(false);
			Host.Frame(0.25f);
			mooring.ship.position = mooring.transform.position;
			Host.Frame(0.25f);
			// The ship spends 2 seconds in the zone but has not moved yet. The next frame moors
			// it.
			Run(1.75f);
			Assert.Equal(0, mooring.ship.position.x);
			Host.Frame(0.25f);
			return mooring;
		}

		[Theory]
		[InlineData("LifterCam", "lifter")]
		[InlineData("Truck Camera", "truck")]
		public void ShipMooredAfterTwoSecondsHandsOverToTheVehicleAndFreesTheCargo(string vehicleCamera, string controls) {
			PlayerPrefs.SetFloat("xaxis", 3);
			pickzone mooring = Mooring("shipPlace2", vehicleCamera);
			Transform ship = mooring.ship;
			// The moored ship is moved to a fixed mooring point and made kinematic.
			Assert.Equal(new Vector3(-3607.692f, 218.1f, 230.1392f), ship.position);
			Assert.True(ship.rigidbody.isKinematic);
			// Only the second bridge shows.
			Assert.True(mooring.bridges.GetChild(1).gameObject.activeSelf);
			Assert.False(mooring.bridges.GetChild(0).gameObject.activeSelf);
			Assert.False(mooring.shipCam.gameObject.activeSelf || ship.GetChild(1).gameObject.activeSelf);
			Assert.True(mooring.activeCam.gameObject.activeSelf && mooring.nextTrigger.gameObject.activeSelf);
			Assert.Same(mooring.sterrCar, mooring.steering.GetComponent<Rotation>().touchRectTexture);
			Assert.Equal(controls, PlayerPrefs.GetString("controls"));
			Assert.Equal(0, PlayerPrefs.GetFloat("xaxis"));
			Assert.True(mooring.ActiveControlles[0].gameObject.activeSelf);
			Assert.False(mooring.deactiveControlles[0].gameObject.activeSelf);

			// The ship's cargo is moved out: the car and the "Things" cargo go under thingParent,
			// at 0 and 1, and the package goes under pakageParent.
			Assert.Equal(0, mooring.cars.childCount);
			Transform car = mooring.thingParent.GetChild(0), things = mooring.thingParent.GetChild(1), package = mooring.pakageParent.GetChild(1);
			Assert.True(things.GetComponent<BoxCollider>().enabled && things.GetComponent<things>().enabled);
			Assert.All(things.GetChild(1).GetChild(0).GetComponents<BoxCollider>(), b => Assert.True(b.enabled));
			// Freed "Things" get their colliders, script and axle body back, with continuous
			// collision detection.
			Assert.Equal(CollisionDetectionMode.Continuous, things.rigidbody.collisionDetectionMode);
			Assert.NotNull(things.GetChild(0).GetChild(0).rigidbody);
			Assert.Equal(1500, car.rigidbody.mass);
			Assert.Equal(15, car.rigidbody.angularDrag);
			Assert.Equal("pakageCargo", package.name);
			Assert.True(package.GetComponent<Animation>().enabled);
			Assert.Equal(0, package.gameObject.layer);
			// The mooring zone itself is gone afterwards.
			Assert.Null(GameObject.Find("shipPlace2"));
		}

		[Fact]
		public void FinishZoneWinsTheRound() {
			pickzone mooring = Mooring("finish", "LifterCam", true);
			// A finishing zone writes "Win", and the ship stays at x 0.
			Assert.Equal("Win", PlayerPrefs.GetString("GameOver"));
			Assert.Equal(0, mooring.ship.position.x);
		}
	}
}
