using UnityEngine;

/// <summary>
/// The platform sinks until it touches a toy, then counts down; if the toy stays under it, its
/// height is the score.
/// </summary>
public class HeightChecker : MonoBehaviour {
	
	public float speed = 1;
	public float verticalRange = 1;
	// Seconds a toy must stay on top before the height counts
	public float timeToCheck = 5;
	
	// Camera to follow the start/finish
	public GameObject finishCamera;
	
	public GUIText guiCountdown;
	public GuiGame pointsGUI;
	// Is the thing moving down?
	private bool moving = false;
	private bool found = false;
	
	private GameObject topToy;
	
	private float foundTimer = 0;
	
	//Did the player finished?
	private bool win = false;
	
	private CameraDist cam;

	// Use this for initialization
	void Start () {	
		cam = (CameraDist) GameObject.FindGameObjectWithTag ("MainCamera").GetComponent (typeof (CameraDist));
	}
	
	// Update is called once per frame
	void Update () {
		if (!win) {
		// Move the platform down
		if (moving) {
			Vector3 v = rigidbody.velocity;
			v.y = -speed;
			rigidbody.velocity = v;
			
			// Below y = -1 the platform stops and nothing more is counted.
			if (transform.position.y < -1)
				moving = false;
		} else {
			Vector3 v = rigidbody.velocity;
			v.y = 0;
			rigidbody.velocity = v;
		}
		
		// If the platform found a toy, start the countdown
		if (found) {
			foundTimer += Time.deltaTime;
			
			// The countdown sound only starts after the first second, so a short touch while
			// sinking stays silent.
			if (foundTimer > 1) {
				if (!audio.isPlaying)
					audio.Play ();
			}
			
			guiCountdown.text = (timeToCheck - foundTimer).ToString ("#");
			if (foundTimer > timeToCheck) {
				Win (transform.position.y);
			}
		} else {
			audio.Stop ();
			
			guiCountdown.text = null;
		}
		} else {
			guiCountdown.text = null;
		}
	}
	
	public void OnTriggerStay (Collider col) {
		if ( col.gameObject.tag == "Toy" && !found) {
			// Sets x and z to zero and keeps the current height, so the platform stays centred
			// over the world origin.
			rigidbody.MovePosition (Vector3.up * transform.position.y);
			moving = false;
			found = true;
			topToy = col.gameObject;
		}
	}
	
	public void OnTriggerExit (Collider col) {
		// Only leaving the remembered toy restarts the descent and the countdown; other colliders
		// leaving are ignored.
		if (found) {
			if (col.gameObject == topToy) {
				moving = true;
				found = false;
				foundTimer = 0;
			}
		}
	}
	
	/// <summary>
	/// Parks the platform at y = -10, out of reach of the stack.
	/// </summary>
	public void Stop () {
		Vector3 position = transform.position;
		position.y = -10;
		transform.position = position;
		moving = false;
	}
	
	public void Check () {
		moving = true;
	}
	
	/// <summary>
	/// The score is the platform's y position, in the same units as the height shown in metres.
	/// </summary>
	public void Win (float height) {
		win = true;
		Debug.Log ("You got " + height + " points!");
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		((Movement) player.GetComponent(typeof(Movement))).enabled = false;
		((GravityBeam2) player.GetComponentInChildren(typeof(GravityBeam2))).enabled = false;
		((Crosshair) GameObject.FindGameObjectWithTag ("MainCamera").GetComponent (typeof (Crosshair))).enabled = false;
		
		Animator anim = (Animator) player.GetComponentInChildren(typeof (Animator));
		anim.SetBool ("Victory", true);
		
		cam.SetFollow(finishCamera.transform);
		
		((Rotate) finishCamera.GetComponent (typeof (Rotate))).rotate = true;
		
		renderer.enabled = false;
		
		pointsGUI.SetHeight (height);
		pointsGUI.enabled = true;
	}
}
