using System;
using UnityEngine;
using static Play;

// Plays one round through the engine stand-in: each step sets what the player holds, runs frames and
// prints what the game's code did. It asserts nothing.
Levels.Add ();
Application.LoadLevel ("TITLE");
Run (1);
Click (400, 300);
Say ("Start button clicked: " + Application.loadedLevelName + " loads");

Control control = GameObject.Find ("Control").GetComponent<Control> ();
Run (1);
Click (400, 404);
Say ("Icon 2 for 20 clicked: money " + control.MyMoney + ", toys bought " + control.SelectedToys.length);
Click (400, 300);
Say ("Icon 1 for 5 clicked: money " + control.MyMoney + ", toy " + control.SelectedToys[0] + " bought, ShopToys " + string.Join (",", control.ShopToys)
	+ ", tick shown: " + (bool) GameObject.Find ("Icon_Tick") + ", play button shown: " + GameObject.Find ("PlayButton").renderer.enabled);

// The shop's play button holds no script in the game's code, so the round loads the level in its place.
Application.LoadLevel ("Level");
Transform player = GameObject.FindGameObjectWithTag ("Player").transform;
Run (1);
Input.SetAxis ("Vertical", 1);
Run (10);
Input.SetAxis ("Vertical", 0);
Say ("Walked forward to " + player.position);
Press ("Jump");
float top = 0;
// 60 frames of 0.02 s track the highest point of the jump over 1.2 s.
for (int i = 0; i < 60; i++) {
	Run (1);
	top = Math.Max (top, player.position.y);
}
Say ("Jumped " + top.ToString ("0.00") + " high and landed at " + player.position);

Run (60);
Transform toy = GameObject.Find ("Toy1").transform;
LineRenderer line = GameObject.Find ("Gun").GetComponent<LineRenderer> ();
Press ("Fire1");
Say ("Fire1 at Toy1: beam on " + line.enabled + " from " + line.GetPosition (0) + " to " + line.GetPosition (1));
Press ("Jump");
Input.SetButton ("Jump", true);
Run (4);
Say ("Jump pressed twice: thrusting up with the toy, jetpack particles " + ((ParticleSystem) player.GetComponentInChildren (typeof (ParticleSystem))).particleCount + ", player at " + player.position + ", toy at " + toy.position);
Input.SetButton ("Jump", false);
Input.SetButton ("Fire2", true);
Input.SetAxis ("Mouse X", 1);
Run (9);
Say ("Fire2 and the mouse: the player hovers and the toy turns to " + toy.rotation.y.ToString ("0.00") + " (rotation y)");
Input.SetKey (KeyCode.R, true);
Run (60);
Input.SetKey (KeyCode.R, false);
Input.SetAxis ("Mouse X", 0);
Say ("R held: the toy turns back to " + toy.rotation.y.ToString ("0.00"));
Input.SetButton ("Fire2", false);
Run (1);
Input.SetAxis ("Vertical", 1);
Run (20);
Input.SetAxis ("Vertical", 0);
Press ("Fire1");
Say ("Flew forward and dropped it at " + toy.position + ", on Toy2 at " + GameObject.Find ("Toy2").transform.position);

// Nothing in the game's code calls Check; a button of the scene would.
HeightChecker checker = GameObject.Find ("Platform").GetComponent<HeightChecker> ();
checker.Check ();
// 150 frames at 0.02 s are 3 s of game time, and the 250 frames below are 5 s.
Run (150);
Say ("The platform sank onto the stack at " + checker.transform.position + ", countdown " + checker.guiCountdown.text);
Run (250);
Say (GameObject.Find ("Payout").GetComponent<GUIText> ().text.Replace ("\n", "") + " Money: " + control.MyMoney);
Click (400, 300);
Say ("Clicked: Toy2 flies at " + GameObject.Find ("Toy2").rigidbody.velocity);
Run (150);
Say ("3 s later " + Application.loadedLevelName + " loads, money kept: " + control.MyMoney);

Application.LoadLevel ("GameOver");
Run (1);
Say ("GameOver: " + GameObject.Find ("Text").GetComponent<GUIText> ().text + " Control gone: " + !control);
Run (250);
Say ("5 s later " + Application.loadedLevelName + " loads");

static void Say (string line) => Console.WriteLine (line);
