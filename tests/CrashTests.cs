/*
 * Drives the collision scripts: vehicle crashes, the truck crash, cargo wrecks, the hold that
 * freezes cargo, the forklift's objective trigger and cargo drag. Solid places every object 20
 * units apart along x, so nothing touches until Touch moves one onto another and steps a frame.
 * Outcomes are read from the "GameOver" PlayerPrefs string, which the tests expect written only
 * after a delay.
 */
using UnityEngine;
using Xunit;

namespace Tests {
	public class CrashTests : SceneTest {
		/// <summary>Brings the other object onto this one, as the vehicle would drive into it.</summary>
		static void Touch(GameObject other, Component onto) {
			other.transform.position = onto.transform.position;
			Host.Frame(0.25f);
		}

		/// <summary>
		/// Counts boxes made by Solid. It is increased before use, so the first box is at x 20 and
		/// the second at x 40.
		/// </summary>
		int placed;

		/// <summary>A box of its own, apart from the others.</summary>
		GameObject Solid(string name, string tag = "Untagged", bool trigger = false) {
			GameObject o = Make(name, null, tag);
			o.transform.position = new Vector3(20 * ++placed, 0, 0);
			Box(o, 1, trigger);
			return o;
		}

		[Theory]
		[InlineData("Things", "pakage")]
		[InlineData("pakage", "pakage")]
		[InlineData("car", "carcrash")]
		public void CrashOnTheEnvironmentEndsTheRoundAfterHalfASecond(string tag, string outcome) {
			// The vehicle's tag picks the outcome: "Things" and "pakage" give "pakage", and "car"
			// gives "carcrash".
			carCrash crash = Solid("forkLifter", tag).AddComponent<carCrash>();
			crash.crashEffect = Make("effect").transform;
			crash.crashEffect.gameObject.SetActive(false);
			// A stored "Win" is replaced by "reset" on the first frame.
			PlayerPrefs.SetString("GameOver", "Win");
			Host.Frame(0.25f);
			Assert.Equal("reset", PlayerPrefs.GetString("GameOver"));
			Touch(Solid("Environment", "Untagged", true), crash);
			// The effect shows at contact, but the outcome is not written until 0.5 seconds later.
			Assert.True(crash.crashEffect.gameObject.activeSelf);
			Assert.Equal("reset", PlayerPrefs.GetString("GameOver"));
			Run(0.5f);
			Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
			// At 7.75 seconds after the crash the vehicle sits at y 5, turned 25 degrees on each
			// axis.
			Run(7.25f);
			Assert.Equal(5, crash.transform.position.y);
			Assert.Equal(new Vector3(25, 25, 25), crash.transform.eulerAngles);
		}

		[Theory]
		[InlineData("Untagged", "carcrash")]
		[InlineData("truck", "")]
		public void TruckCrashPlaysItsSoundAndEndsTheRound(string tag, string outcome) {
			truckCrash truck = Solid("craneTruck").AddComponent<truckCrash>();
			AudioSource sound = truck.gameObject.AddComponent<AudioSource>();
			Touch(Solid("wall", tag), truck);
			// Anything but a "truck"-tagged object plays the sound. The "truck" case also leaves
			// the outcome empty.
			Assert.Equal(tag != "truck", sound.isPlaying);
			Run(0.5f);
			Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
		}

		[Theory]
		[InlineData("Untagged", "pakage")]
		[InlineData("Things", "")]
		[InlineData("car", "")]
		public void WreckEndsTheRoundTwoSecondsAfterHittingAnythingButCargo(string tag, string outcome) {
			wreck cargo = Solid("cargo").AddComponent<wreck>();
			Touch(Solid("rock", tag), cargo);
			// Nothing is written at 1.75 seconds. The next 0.25 frame makes 2 seconds, when an
			// untagged hit gives "pakage" and "Things" or "car" give nothing.
			Run(1.75f);
			Assert.Equal("", PlayerPrefs.GetString("GameOver"));
			Host.Frame(0.25f);
			Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
		}

		[Fact]
		public void HoldFreezesTheThingsThatEnterIt() {
			lagageTrigger hold = Solid("hold", "Untagged", true).AddComponent<lagageTrigger>();
			Rigidbody things = Solid("crate", "Things").AddComponent<Rigidbody>();
			Rigidbody car = Solid("car", "car").AddComponent<Rigidbody>();
			Touch(things.gameObject, hold);
			Touch(car.gameObject, hold);
			// Only the "Things" body is frozen, kinematic and without gravity. The "car" body is
			// left as it was.
			Assert.True(things.isKinematic);
			Assert.False(things.useGravity);
			Assert.False(car.isKinematic);
			Assert.True(car.useGravity);
		}

		[Fact]
		public void ForkliftAdvancesTheObjectiveFiveSecondsAfterItsFirstThings() {
			Objectives level = Objectives(Make("goal1").transform, Make("goal2").transform);
			arrow pointer = level.arrow.GetComponent<arrow>();
			pointer.goal = Make("start").transform;
			testing forks = Solid("forks", "Untagged", true).AddComponent<testing>();
			GameObject crate = Solid("crate", "Things");
			Host.Frame(0.25f);
			Touch(crate, forks);
			// 4.75 seconds plus one more 0.25 frame make the 5 seconds at which the goal moves
			// from "start" to "goal1".
			Run(4.75f);
			Assert.Equal("start", pointer.goal.name);
			Host.Frame(0.25f);
			Assert.Equal("goal1", pointer.goal.name);
			// The second contact leaves the goal at goal1. Setting ChangeOnce before the third
			// lets it advance to goal2.
			for (int contact = 2; contact <= 3; contact++) {
				if (contact == 3) forks.ChangeOnce = true;
				// Moving the crate far away for a frame makes it leave the trigger before it
				// enters again.
				crate.transform.position = new Vector3(-50, 0, 0);
				Host.Frame(0.25f);
				Touch(crate, forks);
				Run(5);
				Assert.Equal("goal" + (contact - 1), pointer.goal.name);
			}
		}

		[Fact]
		public void CargoSettlesWithDragOnlyWhenNearlyStill() {
			things cargo = Make("crate").AddComponent<things>();
			Rigidbody body = cargo.gameObject.AddComponent<Rigidbody>();
			Host.Frame(0.25f);
			// At rest the cargo has drag 2. At a speed of 0.06 its drag drops to 0.
			Assert.Equal(2, body.drag);
			body.velocity = new Vector3(0, 0, 0.06f);
			Host.Frame(0.25f);
			Assert.Equal(0, body.drag);
		}
	}
}
