/*
 * Drives the single-player fight scene by pressing named controls with scene.Press, advancing time
 * with Host.Run or Host.Frame, and reading the fighters' public fields by reflection through
 * StartRun.Field. Each test checks one behaviour: spawning from saved settings, walking and
 * skills, dashing and jumping, hiding the pad while paused with the camera following, and skill
 * 1's shot. SinglePlayerFighters feeds the theory every fighter number that has a single-player
 * type, so a fighter is covered once Fighters lists it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FightTests
{
	/// <summary>
	/// Each call gets a new settings file from StartRun.Open, so saved values from one test don't
	/// reach the next; the cast throws if the fight name opens another scene type.
	/// </summary>
	static FightScene Open (params string[] options)
	{
		return (FightScene)StartRun.Open ("fight", options);
	}

	public static IEnumerable<object[]> SinglePlayerFighters ()
	{
		// Numbers run from 1 through Fighters.Count inclusive; a number whose Fighters.Single is
		// null is skipped, so the theory only gets fighters with a single-player type.
		for (int n = 1; n <= Fighters.Count; n++) {
			if (Fighters.Single (n) != null) {
				yield return new object[] { n };
			}
		}
	}

	[Fact]
	public void FightStartSpawnsTheSavedFighterAndAlliesThenThePanelTwoSecondsLater ()
	{
		// Settings are written straight into a new file before the scene is built, rather than
		// passed as --pla options, so the fight must read what was saved.
		string prefs = StartRun.NewPrefs ();
		PlayerPrefs.FilePath = prefs;
		PlayerPrefs.SetInt ("pla1", 31);
		PlayerPrefs.SetInt ("pla11", 1);
		PlayerPrefs.SetInt ("pla111", 30);
		// Clearing before the build keeps the FindObjectOfType checks below to this scene's
		// objects.
		Host.Clear ();
		FightScene scene = new FightScene ();
		scene.Build ();
		// After 1 s the fighter and both allies exist but the panel doesn't; after 2.3 s in all it
		// does, which brackets the two-second delay.
		Host.Run (1);
		Assert.NotNull (Object.FindObjectOfType<Pegas> ());
		Assert.NotNull (Object.FindObjectOfType<ErennP> ());
		Assert.NotNull (Object.FindObjectOfType<AokijiiP> ());
		Assert.Null (scene.Panel ());
		Host.Run (1.3f);
		// With 31 saved under pla1 the panel is a Control31, and its player field must be the
		// spawned Pegas.
		Control31 panel = (Control31)scene.Panel ();
		Assert.Same (Object.FindObjectOfType<Pegas> (), panel.player);
		// No fighter is tagged ene here, so the allies have no target and skip turning to one.
		Assert.DoesNotContain (Host.Errors.Keys, e => e.Contains ("(ErennP.") || e.Contains ("(AokijiiP."));
	}

	[Theory]
	[MemberData (nameof (SinglePlayerFighters))]
	public void EveryFighterPlaysFromItsPanel (int n)
	{
		FightScene scene = Open ("--pla1=" + n);
		MonoBehaviour fighter = (MonoBehaviour)Object.FindObjectOfType (Fighters.Single (n));
		MonoBehaviour panel = scene.Panel ();
		float x = fighter.transform.position.x;
		scene.Press ("right", null);
		Host.Run (0.5f);
		scene.Press ("stop", null);
		// Half a second of walking must cover more than one unit.
		Assert.True (fighter.transform.position.x > x + 1, "a press on right walks the fighter right");

		// b1 is hidden at spawn because skill 1 isn't ready yet, so the first press leaves sk1
		// false.
		GameObject b1 = (GameObject)StartRun.Field (panel, "b1");
		Assert.False (b1.activeSelf);
		scene.Press ("skill1", null);
		Assert.False ((bool)StartRun.Field (fighter, "sk1"), "skill 1 waits for its cooldown");
		// Runs the time left on the cooldown plus 0.1 s, e.g. max1 5 and t1 0.5 run 4.6 s; t1 is
		// read now so the walking time already spent is counted.
		Host.Run ((float)StartRun.Field (fighter, "max1") - (float)StartRun.Field (fighter, "t1") + 0.1f);
		Assert.True (b1.activeSelf, "the skill button shows once t1 reaches max1");
		scene.Press ("skill1", null);
		Assert.True ((bool)StartRun.Field (fighter, "sk1"));
		Assert.False (b1.activeSelf);
	}

	[Fact]
	public void DoubleTapDashesAndOnlyOneJumpIsAllowedInTheAir ()
	{
		FightScene scene = Open ("--pla1=31");
		Pegas pegas = Object.FindObjectOfType<Pegas> ();
		float x = pegas.transform.position.x;
		scene.Press ("right", null);
		scene.Press ("right", null);
		Host.Frame ();
		// One dash frame must move over 90% of 15 × speed × frame time, e.g. speed 4 and a 0.02 s
		// frame need more than 1.08 units.
		Assert.True (pegas.transform.position.x - x > 15 * pegas.speed * Host.FrameTime * 0.9f, "two taps within half a second dash");
		scene.Press ("stop", null);
		Assert.Equal (0, pegas.GetComponent<Rigidbody2D> ().velocity.x);

		scene.Press ("jump", null);
		// After 0.3 s the fighter is in the air, so the next press is the one air jump allowed.
		Host.Run (0.3f);
		Assert.False (pegas.ground);
		scene.Press ("jump", null);
		float second = pegas.GetComponent<Rigidbody2D> ().velocity.y;
		Assert.True (second > pegas.jumpHigh * 0.9f, "one jump in the air");
		Assert.True (pegas.doubleJump);
		scene.Press ("jump", null);
		// A third press must not lift again, so vertical speed can only have dropped from the
		// second jump's value.
		Assert.True (pegas.GetComponent<Rigidbody2D> ().velocity.y < second, "no third jump");
		// Two seconds land the fighter, and landing must reset doubleJump.
		Host.Run (2);
		Assert.True (pegas.ground);
		Assert.False (pegas.doubleJump);
	}

	[Fact]
	public void ThePadHidesWhilePausedAndTheCameraFollowsWithinItsBounds ()
	{
		FightScene scene = Open ("--pla1=31");
		GameObject pad = ((Control31)scene.Panel ()).Chan;
		// With timeScale 0 one frame hides the pad, and setting it back to 1 shows it again.
		Time.timeScale = 0;
		Host.Frame ();
		Assert.False (pad.activeSelf);
		Time.timeScale = 1;
		Host.Frame ();
		Assert.True (pad.activeSelf);

		Pegas pegas = Object.FindObjectOfType<Pegas> ();
		scene.Press ("right", null);
		Host.Run (1);
		// While walking, the camera's x tracks the fighter to three decimals and its y stays at
		// 0.3.
		Assert.Equal (pegas.transform.position.x, scene.Camera.transform.position.x, 3);
		Assert.Equal (0.3f, scene.Camera.transform.position.y, 3);
		// After 4 s in all the fighter is past x = 31 but the camera stops at 31.
		Host.Run (3);
		Assert.True (pegas.transform.position.x > 31);
		Assert.Equal (31, scene.Camera.transform.position.x, 3);
	}

	[Fact]
	public void SkillOneLaunchesAShotThatTurnsAlongItsPathFallsAndIsRemoved ()
	{
		FightScene scene = Open ("--pla1=31", "--seed=7");
		// Four seconds bring skill 1 off cooldown before the press.
		Host.Run (4);
		scene.Press ("skill1", null);
		LenDan[] shots = Object.FindObjectsOfType<LenDan> ();
		Assert.Single (shots);
		Rigidbody2D body = shots [0].GetComponent<Rigidbody2D> ();
		Host.Run (0.14f);
		// After 0.14 s the shot's horizontal speed lies between -a and b and it is still rising.
		Assert.InRange (body.velocity.x, -shots [0].a, shots [0].b);
		Assert.True (body.velocity.y > 0, "launched upwards");
		Host.Frame ();
		// The +360 then % 360 maps Atan2's -180..180 onto the 0..360 that eulerAngles reports,
		// e.g. -30 becomes 330, so the rotation must follow the velocity.
		float angle = Mathf.Atan2 (body.velocity.y, body.velocity.x) * Mathf.Rad2Deg;
		Assert.Equal ((angle + 360) % 360, shots [0].transform.rotation.eulerAngles.z, 1);
		Host.Run (0.5f);
		Assert.True (body.velocity.y < 0, "falls");
		// Half a second later the shot falls with gravityScale 5, and 1.5 s after that it is gone.
		Assert.Equal (5, body.gravityScale);
		Host.Run (1.5f);
		Assert.Empty (Object.FindObjectsOfType<LenDan> ());

		// Skill 1 comes back after 4 s, and the new press must make exactly one shot.
		Host.Run (4);
		scene.Press ("skill1", null);
		Assert.Single (Object.FindObjectsOfType<LenDan> ());
	}
}
