using UnityEngine;

/// <summary>
/// What the player does, set through the engine stand-in's Input, and the frames the engine runs.
/// </summary>
public static class Play {
	
	public static void Run (int frames) {
		for (int i = 0; i < frames; i++)
			Engine.Frame ();
	}
	
	public static void Press (string button) {
		Input.SetButton (button, true);
		Run (1);
		Input.SetButton (button, false);
		Run (1);
	}
	
	public static void Click (float x, float y, int button = 0) {
		Input.mousePosition = new Vector3 (x, y, 0);
		Input.SetMouseButton (button, true);
		Run (1);
		Input.SetMouseButton (button, false);
		Run (1);
	}
}
