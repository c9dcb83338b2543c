/*
 * Drives the crane-level scripts in a built scene: the hook's lower, grab, rise and release cycle,
 * the objective arrow, the fork slider, the rope line and the view switch. Each test builds its
 * objects with Hook, Package and the shared scene helpers. It then moves time on with Host.Frame,
 * Run or RunUntil and asserts the state the scripts leave. The hook tests depend on order: a first
 * frame runs before CarryObject, and the second CarryObject, made after the button's cool-down,
 * releases the package held since the first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	public class CraneTests : SceneTest {
		/// <summary>
		/// Local offset of the hook under the crane. The test expects the hook back at exactly this
		/// value after a lift, and the lowered-depth checks use its y rounded to -0.369.
		/// </summary>
		static readonly Vector3 rest = new Vector3(0.01352432f, -0.369123f, 4.64408f);

		/// <summary>The crane's hook at rest 10 above the ground, with its sound, follow camera, controls and button.</summary>
		static HookModified Hook(Objectives level) {
			Transform crane = Make("crane").transform;
			// With the crane at height 10, the hook starts near world y 9.63 (10 - 0.369).
			crane.position = new Vector3(0, 10, 0);
			HookModified hook = Make("hook", crane).AddComponent<HookModified>();
			hook.transform.localPosition = rest;
			hook.gameObject.AddComponent<AudioSource>();
			// The third argument is the trigger flag, the same place Solid in the crash tests
			// passes it, so the hook's box is a trigger.
			Box(hook.gameObject, 2, true);
			hook.craneCamera = Make("craneCamera").AddComponent<DW_GameCamera>().transform;
			// The follow camera's target once a lift ends; the test checks the camera goes back to
			// it.
			hook.tragetOld = Make("truck").transform;
			// Controls hidden during a carry. Their reactivation is what the tests wait on as the
			// end of a cycle.
			hook.hookDisable = new[] { Make("controls").transform };
			// The hook button is expected to be disabled right after a lift and enabled again
			// within 3 seconds.
			hook.hook = Make("hookButton").AddComponent<Button>();
			hook.levelObj = level.transform;
			GameObject ground = Make("ground");
			ground.transform.position = new Vector3(0, -1, 4.6f);
			Box(ground, 2);
			return hook;
		}

		static GameObject Package(Vector3 position) {
			// Tagged "pakage", the tag the crash and loading tests also give packages.
			GameObject package = Make("package", null, "pakage");
			package.transform.position = position;
			Box(package, 2);
			package.AddComponent<Rigidbody>();
			package.AddComponent<Animation>();
			// Child box; the test expects its collider turned off while the package hangs on the
			// hook.
			Box(Make("body", package.transform));
			return package;
		}

		[Fact]
		public void HookLowersGrabsRisesAndReleasesOnTheNextCarry() {
			Objectives level = Objectives(Make("zone1").transform, Make("zone2").transform);
			HookModified hook = Hook(level);
			DW_GameCamera follow = hook.craneCamera.GetComponent<DW_GameCamera>();
			GameObject package = Package(new Vector3(0, 2, 4.6f));
			Rigidbody body = package.rigidbody;
			Animation swing = package.GetComponent<Animation>();

			// One frame before the carry, with the package's animation still on.
			Host.Frame(0.25f);
			Assert.True(swing.enabled);
			hook.CarryObject();
			Assert.False(hook.hookDisable[0].gameObject.activeSelf);
			Assert.Same(hook.transform, follow.Target);
			Assert.Equal(3, follow.MinDistance);
			// One second into the carry the hook has dropped 1.5 below rest: -0.369 - 1.5 =
			// -1.869, which is -1.9 at one decimal.
			Run(1);
			Assert.False(swing.enabled);
			Assert.Equal(-0.369f - 1.5f, hook.transform.localPosition.y, 1);
			RunUntil(() => hook.GetComponent<FixedJoint>() != null);
			// The grab happens at a world height no more than 0.38 below 3.8, the range 3.42 to
			// 3.8.
			Assert.InRange(hook.transform.position.y, 3.8f - 0.38f, 3.8f);
			Assert.Same(body, hook.GetComponent<FixedJoint>().connectedBody);
			// A grabbed package is made weightless and light, its inner collider is disabled and
			// its layer changes, so it rides the joint.
			Assert.False(body.useGravity);
			Assert.Equal(0.1f, body.mass);
			Assert.False(package.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
			Assert.Equal(2, package.layer);
			// Grabbing leaves the arrow on the first objective.
			Assert.Equal("zone1", level.arrow.GetComponent<arrow>().goal.name);
			RunUntil(() => hook.hookDisable[0].gameObject.activeSelf);
			Assert.Equal(rest, hook.transform.localPosition);
			Assert.Same(hook.tragetOld, follow.Target);
			Assert.Equal(20, follow.MinDistance);
			Assert.False(hook.hook.enabled);
			// The button stays off right after the lift and is back on within three more seconds.
			Run(3);
			Assert.True(hook.hook.enabled);
			// Another package that touches the hook while one is held is not taken in its place.
			Package(hook.transform.position);

			// The second carry lowers the held package and drops the joint. Lowering stops within
			// 0.38 below the lowered depth: -2.249 to -1.869.
			hook.CarryObject();
			RunUntil(() => hook.GetComponent<FixedJoint>() == null);
			Assert.InRange(hook.transform.localPosition.y, -0.369f - 1.5f - 0.38f, -0.369f - 1.5f);
			// A released package gets gravity, drag 1, angular drag 15, mass 1500 and layer 0
			// back, the values the loading tests also expect of freed cargo.
			Assert.True(body.useGravity);
			Assert.Equal(1, body.drag);
			Assert.Equal(15, body.angularDrag);
			Assert.Equal(1500, body.mass);
			Assert.Equal(0, package.layer);
			RunUntil(() => hook.hookDisable[0].gameObject.activeSelf);
			Assert.False(hook.havePakage);
			// Releasing does not advance the objective either.
			Assert.Equal("zone1", level.arrow.GetComponent<arrow>().goal.name);
		}

		[Fact]
		public void HookCarriesAPackageItsRayNeverHit() {
			// The package sits 1.5 to the side of the hook, away from the straight-down line, yet
			// contact still results in a grab.
			HookModified hook = Hook(Objectives(Make("zone1").transform));
			GameObject package = Package(new Vector3(1.5f, 2, 4.6f));
			Host.Frame(0.25f);
			hook.CarryObject();
			RunUntil(() => hook.hookDisable[0].gameObject.activeSelf);
			Assert.True(hook.havePakage);
			Assert.Same(package.rigidbody, hook.GetComponent<FixedJoint>().connectedBody);
		}

		[Fact]
		public void ArrowRidesTheActiveVehicleAndPointsAtEachObjectiveInTurn() {
			Objectives level = Objectives(Make("zone1").transform, Make("zone2").transform);
			level.objectives[1].position = new Vector3(5, 2, 10);
			// With the lifter camera active, the lifter is the vehicle the arrow is expected to
			// ride.
			level.lifterCam.gameObject.SetActive(true);
			Host.Frame(0.25f);
			// Three calls over two objectives end with objectives[1], the moved one, as the goal.
			level.changeObjective();
			level.changeObjective();
			level.changeObjective();
			Host.Frame(0.25f);
			Assert.Same(level.objectives[1], level.arrow.GetComponent<arrow>().goal);
			Assert.Same(level.lifter, level.arrow.parent);
			// On the lifter the arrow sits at its third child, at scale 2, with yaw 0 to three
			// decimals.
			Assert.Equal(level.lifter.GetChild(2).position, level.arrow.position);
			Assert.Equal(2, level.arrow.localScale.x);
			Assert.Equal(0, level.arrow.eulerAngles.y, 3);
			// Swapping to the truck camera moves the arrow onto the truck's first child within one
			// frame.
			level.lifterCam.gameObject.SetActive(false);
			level.truckCam.gameObject.SetActive(true);
			Host.Frame(0.25f);
			Assert.Same(level.truck, level.arrow.parent);
			Assert.Equal(level.truck.GetChild(0).position, level.arrow.position);
		}

		[Fact]
		public void ForksMoveWhileHeldBetweenTheirLimitsWithTheirSound() {
			sliderScript forks = Make("pivot").AddComponent<sliderScript>();
			AudioSource sound = forks.gameObject.AddComponent<AudioSource>();
			forks.anchor = Make("anchor").transform;
			// Holding Up raises the anchor 0.3 in the first second, with the sound playing.
			forks.OnPointerDown_Up();
			Run(1);
			Assert.Equal(0.3f, forks.anchor.localPosition.y, 3);
			Assert.True(sound.isPlaying);
			// Eight more seconds would reach 2.7. Instead the anchor stops between 2.09 and 2.18
			// and the sound stops, so movement and sound end at the upper limit.
			Run(8);
			Assert.InRange(forks.anchor.localPosition.y, 2.09f, 2.18f);
			Assert.False(sound.isPlaying);
			forks.OnPointerUp_Up();
			// One second of Down lowers it by about 0.3 from the top.
			forks.OnPointerDown_Down();
			Run(1);
			Assert.InRange(forks.anchor.localPosition.y, 1.79f, 1.88f);
			Assert.True(sound.isPlaying);
			// Letting go stops both the motion and the sound where the anchor is.
			forks.OnPointerUp_Down();
			Run(1);
			Assert.InRange(forks.anchor.localPosition.y, 1.79f, 1.88f);
			Assert.False(sound.isPlaying);
			forks.OnPointerDown_Down();
			// Ten seconds of Down stop it near -0.3, the lower limit, with no sound.
			Run(10);
			Assert.InRange(forks.anchor.localPosition.y, -0.38f, -0.29f);
			Assert.False(sound.isPlaying);
		}

		[Fact]
		public void RopeEndsFollowTheCraneAndTheHook() {
			lineRender rope = Make("rope").AddComponent<lineRender>();
			LineRenderer line = rope.gameObject.AddComponent<LineRenderer>();
			rope.hook = Make("hook").transform;
			rope.transform.position = new Vector3(1, 5, 0);
			rope.hook.position = new Vector3(1, 2, 0);
			// After one frame the line's first point is the rope's own position and its second is
			// the hook's.
			Host.Frame(0.25f);
			Assert.Equal(rope.transform.position, line.GetPosition(0));
			Assert.Equal(rope.hook.position, line.GetPosition(1));
		}

		[Fact]
		public void ViewSwitchShowsOneCameraAndHandsItsCarToTheSteering() {
			// temp's cam0 to cam3 each leave only the matching camera child active and give the
			// matching car child to UIController.controller.
			temp views = Make("UIController").AddComponent<temp>();
			UIController steering = views.gameObject.AddComponent<UIController>();
			views.cam = Make("cams").transform;
			views.car = Make("cars").transform;
			for (int i = 0; i < 4; i++) {
				Make("cam" + i, views.cam);
				Make("car" + i, views.car);
			}
			Action[] switches = { views.cam0, views.cam1, views.cam2, views.cam3 };
			for (int n = 0; n < 4; n++) {
				switches[n]();
				Assert.Same(views.car.GetChild(n), steering.controller);
				for (int i = 0; i < 4; i++) Assert.Equal(i == n, views.cam.GetChild(i).gameObject.activeSelf);
			}
		}
	}
}
