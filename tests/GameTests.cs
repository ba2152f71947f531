/*
 * Plays the game's scenes as a player would, by setting Input buttons and axes, calling Run, Click
 * and Press, and then asserting on scene objects found by name and on Control's money and toy
 * lists. Each test begins with Load, which clears the state a previous test left behind and passes
 * through TITLE before the target level. The tests share global scene and input state, so test
 * parallelization is turned off for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job of the game, played through the example's levels as a player would.
public class GameTests {
	
	// Starts from the title with a new Control and nothing held, then loads the level; returns the Control.
	static Control Load (string level) {
		// The Control left by an earlier test is destroyed so that loading TITLE yields a fresh
		// one.
		Object.Destroy (GameObject.Find ("Control"));
		// Only the buttons and axes named here are reset, so that none held by an earlier test
		// carries over.
		foreach (string b in new[] { "Fire1", "Fire2", "Jump", "mouse0", "mouse1", "R" })
			Input.SetButton (b, false);
		foreach (string a in new[] { "Horizontal", "Vertical", "Mouse X" })
			Input.SetAxis (a, 0);
		Levels.Add ();
		Application.LoadLevel ("TITLE");
		Run (1);
		// Control is looked up after TITLE but before the target level loads, so end scenes can
		// assert that it has since gone: a destroyed Unity object converts to false.
		Control control = Find<Control> ("Control");
		if (level != "TITLE") {
			Application.LoadLevel (level);
			Run (1);
		}
		return control;
	}
	
	/// <summary>
	/// Throws if no object has that name, but returns null if the object lacks the component, which
	/// the joint-break test relies on.
	/// </summary>
	static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	
	/// <summary>
	/// Passes when the two points are less than 0.01 apart in distance, and prints both on failure.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) => Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	
	[Fact]
	public void TitleClickLoadsTheShop () {
		Load ("TITLE");
		Click (400, 300);
		Assert.Equal ("Init", Application.loadedLevelName);
	}
	
	[Fact]
	public void ShopBuysAnAffordableIconOnce () {
		Control control = Load ("Init");
		// One click at 400,404 and then two at 400,300 leave 5 money, a single selected toy and a
		// single sound, so the repeated click buys nothing more.
		Click (400, 404);
		Click (400, 300);
		Click (400, 300);
		Assert.Equal (5, control.MyMoney);
		Assert.Equal (new object[] { 1 }, control.SelectedToys);
		Assert.Equal (new object[] { 10001, 2 }, control.ShopToys);
		Near (Vector3.zero, GameObject.Find ("Icon_Tick").transform.position);
		Assert.True (GameObject.Find ("PlayButton").renderer.enabled);
		Assert.Single (Find<AudioSource> ("Control").played);
	}
	
	[Fact]
	public void PlayerWalksJumpsThrustsAndTurns () {
		Load ("Level");
		Transform player = GameObject.Find ("Player").transform;
		Input.SetAxis ("Vertical", 1);
		Run (10);
		// Ten runs with Vertical at 1 bring the player to z -6.8, and holding Fire2 while Vertical
		// is still 1 keeps it there.
		Near (new Vector3 (0, 0, -6.8f), player.position);
		Input.SetButton ("Fire2", true);
		Run (5);
		Near (new Vector3 (0, 0, -6.8f), player.position);
		Input.SetButton ("Fire2", false);
		Input.SetAxis ("Vertical", 0);
		
		// A single Press lifts the player at once, and 60 runs bring it back to exactly 0; holding
		// Jump after a second Press climbs above 5 with the jetpack running.
		Press ("Jump");
		Assert.True (player.position.y > 0);
		Run (60);
		Assert.Equal (0, player.position.y);
		Press ("Jump");
		Input.SetButton ("Jump", true);
		Run (40);
		Assert.True (player.position.y > 5);
		Assert.True (Find<ParticleSystem> ("Jetpack").particleCount > 0);
		Assert.True (player.GetComponent<AudioSource> ().isPlaying);
		
		Input.SetAxis ("Mouse X", 1);
		Run (10);
		Assert.True (player.forward.x > 0.1f);
	}
	
	[Fact]
	public void TestControllerThrustsWhenJumpIsHeldWhileFallingAndDriftsAlikeBothWays () {
		// Drift to the right must mirror drift to the left to 3 decimal places.
		Assert.Equal (-Drift (1), Drift (-1), 3);
	}
	
	/// <summary>
	/// Builds a bare Tester with a child Animator, holds Jump for 40 runs, then adds Horizontal h
	/// for 40 more; it must still rise by over 1 and return its x.
	/// </summary>
	static float Drift (float h) {
		Load ("TITLE");
		GameObject o = Levels.Make ("Tester", Vector3.zero, null, typeof (CharacterController), typeof (ParticleSystem), typeof (MovementTest));
		Levels.Make ("Model", Vector3.zero, o.transform, typeof (Animator));
		Run (1);
		Input.SetButton ("Jump", true);
		Run (40);
		float y = o.transform.position.y;
		Input.SetAxis ("Horizontal", h);
		Run (40);
		Assert.True (o.transform.position.y > y + 1);
		Assert.True (o.GetComponent<ParticleSystem> ().particleCount > 0);
		return o.transform.position.x;
	}
	
	[Fact]
	public void BeamCatchesTurnsAndDropsAToy () {
		Load ("Level");
		Transform toy = GameObject.Find ("Toy1").transform;
		GameObject gun = GameObject.Find ("Gun");
		LineRenderer line = gun.GetComponent<LineRenderer> ();
		// Exactly one 16 by 16 crosshair rect is drawn, at 392,292.
		Assert.Equal (new Rect (392, 292, 16, 16), GUI.drawn.Single ());
		Press ("Fire1");
		Assert.Equal (gun.GetComponent<GravityBeam2> ().audioShot, gun.GetComponent<AudioSource> ().played.Single ());
		Assert.True (line.enabled);
		Near (GameObject.Find ("Origin").transform.position, line.GetPosition (0));
		Near (toy.position, line.GetPosition (1));
		Assert.True (Find<Animator> ("Model").GetBool ("Beaming"));
		Assert.Equal (200, gun.GetComponent<FixedJoint> ().breakTorque);
		Input.SetAxis ("Vertical", 1);
		Run (10);
		// The caught toy travels with the walking player to z -2.8 at height 0.5.
		Near (new Vector3 (0, 0.5f, -2.8f), toy.position);
		
		Input.SetAxis ("Vertical", 0);
		Input.SetButton ("Fire2", true);
		Input.SetAxis ("Mouse X", 1);
		Run (5);
		Assert.True (toy.rotation.y > 0.1f);
		// Holding R for 60 runs turns the toy back to 0 rotation on y, to 3 decimals.
		Input.SetKey (KeyCode.R, true);
		Run (60);
		Assert.Equal (0, toy.rotation.y, 3);
		Input.SetKey (KeyCode.R, false);
		Input.SetButton ("Fire2", false);
		
		Press ("Fire1");
		Assert.False (line.enabled);
		Assert.True (toy.GetComponent<Rigidbody> ().useGravity);
		// Once dropped, the toy stays at z -2.8 while the player walks on.
		Input.SetAxis ("Vertical", 1);
		Run (10);
		Near (new Vector3 (0, 0.5f, -2.8f), toy.position);
	}
	
	[Fact]
	public void BeamDropsOnJointBreakAndCatchesNothingOutOfReachOrBehindANonToy () {
		Load ("Level");
		LineRenderer line = Find<LineRenderer> ("Gun");
		Press ("Fire1");
		// Simulates the joint breaking, and Run lets the joint's removal take effect.
		GameObject.Find ("Gun").SendMessage ("OnJointBreak", 1f);
		Run (1);
		Assert.False (line.enabled);
		Assert.Null (Find<FixedJoint> ("Gun"));
		
		// A reach of 2 falls short of the toy; after reach is restored, a crate with a BoxCollider
		// at z -6 blocks the beam.
		Find<GravityBeam2> ("Gun").maxCatchingDistance = 2;
		Press ("Fire1");
		Assert.False (line.enabled);
		Find<GravityBeam2> ("Gun").maxCatchingDistance = 1000;
		Levels.Make ("Crate", new Vector3 (0, 0.5f, -6), null, typeof (BoxCollider));
		Press ("Fire1");
		Assert.False (line.enabled);
	}
	
	[Fact]
	public void PlatformMeasuresTheStackPaysAndGoesBack () {
		Control control = Load ("Level");
		// Raises Toy1 onto the platform so the stack has a height.
		GameObject.Find ("Toy1").transform.position = new Vector3 (0, 1.5f, 0);
		HeightChecker checker = Find<HeightChecker> ("Platform");
		checker.Check ();
		Run (160);
		float height = checker.transform.position.y;
		Assert.InRange (height, 2, 2.1f);
		Assert.Equal ("4", checker.guiCountdown.text);
		Assert.True (checker.GetComponent<AudioSource> ().isPlaying);
		Click (400, 300);
		// A click during the countdown gives Toy2 no velocity.
		Assert.Equal (Vector3.zero, GameObject.Find ("Toy2").GetComponent<Rigidbody> ().velocity);
		Run (198);
		// Payout is floor(height × 1.5); for example, a height of 2.05 gives 3.075, so 3 money is
		// added to the 10 the player starts with.
		int money = (int) System.Math.Floor (height * 1.5f);
		Assert.StartsWith ("You got " + money + " §!", Find<GUIText> ("Payout").text);
		Assert.Equal (10 + money, control.MyMoney);
		Assert.False (Find<Movement> ("Player").enabled);
		Assert.False (Find<GravityBeam2> ("Gun").enabled);
		Assert.False (Find<Crosshair> ("Camera").enabled);
		Assert.True (Find<Animator> ("Model").GetBool ("Victory"));
		Transform finish = GameObject.Find ("FinishCamera").transform;
		Vector3 start = finish.position;
		Run (100);
		Assert.True ((finish.position - start).magnitude > 1);
		Assert.True ((GameObject.Find ("Camera").transform.position - finish.position).magnitude < 1);
		
		Click (400, 300);
		// A click after the payout launches Toy2 upward, and 150 runs later the shop reloads with
		// the money unchanged.
		Assert.True (GameObject.Find ("Toy2").GetComponent<Rigidbody> ().velocity.y > 0);
		Run (150);
		Assert.Equal ("Init", Application.loadedLevelName);
		Assert.Equal (10 + money, control.MyMoney);
	}
	
	[Fact]
	public void PlatformSinksOnWhenTheTopToyLeaves () {
		Load ("Level");
		Transform toy = GameObject.Find ("Toy1").transform;
		toy.position = new Vector3 (0, 1.5f, 0);
		HeightChecker checker = Find<HeightChecker> ("Platform");
		checker.Check ();
		Run (160);
		// Taking the toy away during the countdown delays the payout past 260 runs, until the
		// platform sinks to between 1 and 1.1, which pays floor(1.5 to 1.65) = 1.
		toy.position = new Vector3 (5, 0.5f, 0);
		Run (260);
		Assert.Null (Find<GUIText> ("Payout").text);
		Run (100);
		Assert.InRange (checker.transform.position.y, 1, 1.1f);
		Assert.StartsWith ("You got 1 §!", Find<GUIText> ("Payout").text);
	}
	
	[Fact]
	public void FastToyHitsPlayASoundAndSlowTouchesNone () {
		Load ("Level");
		GameObject toy = GameObject.Find ("Toy2");
		AudioSource audio = toy.GetComponent<AudioSource> ();
		// At speed 4 no sound plays within 50 runs; at speed 10 exactly one plays, taken from the
		// SoundDB list.
		toy.rigidbody.velocity = new Vector3 (0, 0, -4);
		Run (50);
		Assert.Empty (audio.played);
		toy.transform.position = new Vector3 (0, 0.5f, 0);
		toy.rigidbody.velocity = new Vector3 (0, 0, -10);
		Run (20);
		Assert.Contains (audio.played.Single (), Find<SoundDB> ("Camera").sounds);
	}
	
	[Fact]
	public void ShadowsStayUnderTheirToys () {
		Load ("Level");
		GameObject toy = GameObject.Find ("Toy1");
		Run (1);
		toy.transform.position = new Vector3 (3, 2, 1);
		toy.transform.localScale = new Vector3 (2, 2, 2);
		Run (1);
		// Shadows are found among the Untagged objects by their @object field.
		Shadow shadow = GameObject.FindGameObjectsWithTag ("Untagged").Select (o => o.GetComponent<Shadow> ()).Single (s => s != null && s.@object == toy);
		// For a toy at (3,2,1) with scale 2, the shadow sits at (3,0.6,1) with size 1.2.
		Near (new Vector3 (3, 0.6f, 1), shadow.transform.position);
		Assert.Equal (1.2f, shadow.GetComponent<Projector> ().orthographicSize, 3);
	}
	
	[Fact]
	public void EditorPreviewsPlacesAndRemovesCubes () {
		Load ("Editor");
		// The mouse at 516,300 previews the cell (1,1,0); button 1 adds a 26th cube there and
		// button 0 removes one.
		Input.mousePosition = new Vector3 (516, 300, 0);
		Run (1);
		Near (new Vector3 (1, 1, 0), GameObject.Find ("Preview").transform.position);
		Click (516, 300, 1);
		GameObject[] cubes = GameObject.FindGameObjectsWithTag ("Cube");
		Assert.Equal (26, cubes.Length);
		Near (new Vector3 (1, 1, 0), cubes.Last ().transform.position);
		Click (516, 300, 0);
		Assert.Equal (25, GameObject.FindGameObjectsWithTag ("Cube").Length);
	}
	
	[Fact]
	public void WallFlashesRedForItsTime () {
		Load ("Level");
		WallColour wall = Find<WallColour> ("Wall");
		// SetColour(0.1f) keeps the wall red after 4 runs and white after 6.
		wall.SetColour (0.1f);
		Run (4);
		Assert.Equal (Color.red, wall.renderer.material.color);
		Run (2);
		Assert.Equal (Color.white, wall.renderer.material.color);
	}
	
	[Theory]
	[InlineData ("GameOver", "You've run out of money!")]
	[InlineData ("Victory", "You've cleared all the toys!")]
	public void EndTextShowsThenTitleLoadsWithoutControl (string level, string text) {
		Control control = Load (level);
		Assert.Equal (text, Find<GUIText> ("Text").text);
		Assert.False (control);
		// The end text stays up for 240 runs, and TITLE has loaded by 260.
		Run (240);
		Assert.Equal (level, Application.loadedLevelName);
		Run (20);
		Assert.Equal ("TITLE", Application.loadedLevelName);
	}
}
