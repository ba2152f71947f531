/*
 * Shows the end-of-round reward and then ends the round. SetHeight turns the stack height into
 * money, centres the text, sizes the backdrop to it, adds the money to Control and frees the
 * cursor. After that, a left click calls Explode, which throws every toy. Once explosionTime has
 * run down, the previous scene index is loaded.
 */
using UnityEngine;

public class GuiGame : MonoBehaviour {
	
	public float moneyMultiplier = 1.5f;
	public float towerHeight;
	
	private GameObject control;
	private Control controlScript;
	
	private Rect r;
	private bool finished = false;
	
	private bool exploded = false;
	private GUITexture back;
	
	private float explosionTime = 3;

	// Use this for initialization
	void Start () {
		control = GameObject.Find ("Control");
		controlScript = (Control) control.GetComponent(typeof(Control));
		
		back = (GUITexture) GetComponentInChildren (typeof (GUITexture));
	}
	
	// Update is called once per frame
	void Update () {
		if (finished && Input.GetMouseButtonDown (0)) {
			Explode ();
		}
		if (exploded) {
			explosionTime -= Time.deltaTime;
			
			// Loads the scene whose build index is one below the current one.
			if (explosionTime < 0)
				Application.LoadLevel (Application.loadedLevel - 1);
		}
	}
	
	public void SetHeight (float h) {
		// Money is the floor of height times the multiplier: 12.3 m at 1.5 gives 18.
		int money = (int) Mathf.Floor ( h * moneyMultiplier );
		guiText.text = "You got " + money + " §!\n for " + h.ToString ("###.#") + " m stack!";
		r = guiText.GetScreenRect ();
		// Shifts the text by half the screen minus half its own size so it sits centred; y is
		// negative because the offset runs the other way.
		guiText.pixelOffset = new Vector2 (Screen.width/2 - r.width/2, -(Screen.height/2 - r.height/2));
		r = new Rect (Screen.width/2 - r.width/2, Screen.height/2 - r.height/2, r.width, r.height);
		finished = true;
		
		controlScript.MyMoney += money;
		
		// pixelInset is a struct, so it is copied out, changed and assigned back, which sizes the
		// backdrop to the text rect.
		Rect inset = back.pixelInset;
		inset.width = r.width;
		inset.height = r.height;
		inset.x = -r.width/2;
		inset.y = -r.height/2;
		back.pixelInset = inset;
		back.enabled = true;
		
		Screen.lockCursor = false;
	}
	
	void OnGUI () {
		
	}
	
	public void Explode () {
		float force = 100;
		// Each toy gets 100 added away from the world origin plus 100 upward; a toy exactly at the
		// origin only goes up.
		GameObject[] toys = GameObject.FindGameObjectsWithTag ("Toy");
		foreach (GameObject o in toys) {
			if (o.rigidbody)
				o.rigidbody.velocity += ( force * o.transform.position.normalized + force * Vector3.up );
		}
		exploded = true;
	}
}
