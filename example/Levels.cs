using System;
using UnityEngine;

/// <summary>
/// The game's scenes, which the engine would load, built from the game's own classes in build
/// order. Clips and textures are blank placeholders.
/// </summary>
public static class Levels {
	
	public static void Add () {
		// Registration order sets each scene's index for LoadLevel(int): TITLE is 0, Init 1, Level
		// 2, GameOver 3, Victory 4 and Editor 5. Adding a name again removes its old entry and
		// appends it, which shifts the later indexes.
		Application.AddLevel ("TITLE", Title);
		Application.AddLevel ("Init", Shop);
		Application.AddLevel ("Level", Level);
		Application.AddLevel ("GameOver", () => Make ("Text", Vector3.zero, null, typeof (GUIText), typeof (gameovertext)));
		Application.AddLevel ("Victory", () => Make ("Text", Vector3.zero, null, typeof (GUIText), typeof (victorytext)));
		Application.AddLevel ("Editor", Editor);
	}
	
	/// <summary>
	/// The parent is set before the position, so position is taken as a world position and
	/// converted to the parent's local space. Components are added in the order given.
	/// </summary>
	public static GameObject Make (string name, Vector3 position, Transform parent, params Type[] components) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.position = position;
		foreach (Type t in components)
			o.AddComponent (t);
		return o;
	}
	
	static GameObject MainCamera (Vector3 position) {
		GameObject o = Make ("Camera", position, null, typeof (Camera));
		o.tag = "MainCamera";
		return o;
	}
	
	static void Title () {
		GameObject o = Make ("Control", Vector3.zero, null, typeof (Control), typeof (ClickSound), typeof (AudioSource));
		o.tag = "Control";
		o.GetComponent<ClickSound> ().clip = new AudioClip ();
		Control control = o.GetComponent<Control> ();
		control.MyMoney = 10;
		control.ShopToys.Push (1);
		control.ShopToys.Push (2);
		// A unit box at the origin. With the camera at z = -10 and no rotation, a click at the
		// screen centre (400, 300) gives a ray straight along +z, and that ray hits this box.
		Make ("StartButton", Vector3.zero, null, typeof (BoxCollider), typeof (StartGame));
		MainCamera (new Vector3 (0, 0, -10));
	}
	
	// Icon 1 costs 5 at the screen centre, icon 2 costs 20 at (400, 404) on the screen.
	static void Shop () {
		// Find returns null if Title's Control object did not survive the load, and GetComponent
		// then throws. The object is kept only once Control.Start has run in a frame.
		Control control = GameObject.Find ("Control").GetComponent<Control> ();
		for (int id = 1; id <= 2; id++) {
			GameObject icon = Make ("Icon" + id, new Vector3 (0, 2 * id - 2, 0), null, typeof (BoxCollider), typeof (IconProperties));
			IconProperties p = icon.GetComponent<IconProperties> ();
			p.id = id;
			p.Cost = id == 1 ? 5 : 20;
			p.controlScript = control;
			Make ("Price", icon.transform.position, icon.transform, typeof (TextMesh));
		}
		Make ("PlayButton", new Vector3 (3, -3, 0), null, typeof (Renderer)).renderer.enabled = false;
		// Resources.Add takes the tick out of the scene, so Find does not see it until a copy is
		// instantiated.
		Resources.Add ("Icon_Tick", new GameObject ("Icon_Tick"));
		MainCamera (new Vector3 (0, 0, -10));
	}
	
	// The camera looks from behind the player along +z at y = 0.5, through Toy1 to Toy2 under the platform.
	static void Level () {
		Make ("Floor", new Vector3 (0, -0.5f, 0), null, typeof (BoxCollider)).transform.localScale = new Vector3 (40, 1, 40);
		Make ("Wall", new Vector3 (0, 2, 20), null, typeof (Renderer), typeof (WallColour));
		
		GameObject player = Make ("Player", new Vector3 (0, 0, -8), null, typeof (CharacterController), typeof (Movement), typeof (AudioSource));
		player.tag = "Player";
		Make ("Model", new Vector3 (0, 0, -8), player.transform, typeof (Animator));
		Make ("Jetpack", new Vector3 (0, 1, -8.5f), player.transform, typeof (ParticleSystem));
		GameObject gun = Make ("Gun", new Vector3 (0, 1, -7.5f), player.transform, typeof (AudioSource), typeof (GravityBeam2));
		GravityBeam2 beam = gun.GetComponent<GravityBeam2> ();
		beam.origin = Make ("Origin", new Vector3 (0, 1, -7), gun.transform).transform;
		beam.audioShot = new AudioClip ();
		Transform spot = Make ("CameraSpot", new Vector3 (0, 0.5f, -11), player.transform).transform;
		
		GameObject cam = MainCamera (spot.position);
		cam.AddComponent<CameraDist> ().follow = spot;
		cam.AddComponent<Crosshair> ().texture = new Texture2D (16, 16);
		cam.AddComponent<SoundDB> ().sounds = new AudioClip[] { new AudioClip (), new AudioClip () };
		
		GameObject shadow = Make ("Shadow", Vector3.zero, null, typeof (Projector), typeof (Shadow));
		Resources.Add ("Shadow", shadow);
		for (int i = 1; i <= 2; i++) {
			// Toys sit at z = 4 * i - 8, so Toy1 is at z = -4 and Toy2 at z = 0. At y = 0.5, each
			// unit box rests its bottom on the floor's top face.
			GameObject toy = Make ("Toy" + i, new Vector3 (0, 0.5f, 4 * i - 8), null, typeof (Rigidbody), typeof (BoxCollider), typeof (AudioSource), typeof (HitSound), typeof (OwnShadow));
			toy.tag = "Toy";
			toy.GetComponent<OwnShadow> ().shadow = shadow;
		}
		
		GameObject platform = Make ("Platform", new Vector3 (0, 4, 0), null, typeof (Rigidbody), typeof (BoxCollider), typeof (AudioSource), typeof (Renderer), typeof (HeightChecker));
		platform.transform.localScale = new Vector3 (2, 0.2f, 2);
		platform.GetComponent<BoxCollider> ().isTrigger = true;
		HeightChecker checker = platform.GetComponent<HeightChecker> ();
		checker.guiCountdown = Make ("Countdown", Vector3.zero, null, typeof (GUIText)).GetComponent<GUIText> ();
		checker.finishCamera = Make ("FinishCamera", new Vector3 (0, 6, -10), null, typeof (Rotate));
		GameObject payout = Make ("Payout", Vector3.zero, null, typeof (GUIText), typeof (GuiGame));
		Make ("Backdrop", Vector3.zero, payout.transform, typeof (GUITexture)).GetComponent<GUITexture> ().enabled = false;
		checker.pointsGUI = payout.GetComponent<GuiGame> ();
	}
	
	// The camera looks straight down on a floor of cubes from y = 5.
	static void Editor () {
		GameObject cube = Make ("Cube", Vector3.zero, null, typeof (BoxCollider));
		cube.tag = "Cube";
		Resources.Add ("Cube", cube);
		for (int x = -2; x <= 2; x++)
			for (int z = -2; z <= 2; z++)
				UnityEngine.Object.Instantiate (cube, new Vector3 (x, 0, z), Quaternion.identity);
		GameObject cam = MainCamera (new Vector3 (0, 5, 0));
		cam.transform.rotation = Quaternion.Euler (90, 0, 0);
		PlaceBlocks blocks = cam.AddComponent<PlaceBlocks> ();
		blocks.cube = cube;
		blocks.invisCube = new GameObject ("Preview");
	}
}
