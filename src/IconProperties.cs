/*
 * A shop icon that shows its cost and buys its toy on click. A purchase pushes id onto
 * SelectedToys, shows the play button, marks matching ShopToys entries with 10001, takes the
 * money, spawns a tick and deactivates the icon.
 */
using UnityEngine;

public class IconProperties : MonoBehaviour {
	
	public int Cost;
	public int Reward;
	public Control controlScript;
	public bool Active;

	public int id;

	// Use this for initialization
	void Start () {
		Active = true;
		TextMesh text = (TextMesh) gameObject.GetComponentInChildren(typeof(TextMesh));
		text.text = "§" + Cost.ToString();
		
		clickSound = (ClickSound) GameObject.FindGameObjectWithTag ("Control").GetComponent (typeof (ClickSound));
	}
	
	private ClickSound clickSound;
	
	void OnMouseUpAsButton () {
		GameObject playButton = GameObject.Find ("PlayButton");
		
		// Spending down to exactly zero is allowed; Active stops the same icon being bought twice.
		if (controlScript.MyMoney - Cost >= 0 && Active) {
			controlScript.SelectedToys.Push(id);
			
			playButton.renderer.enabled = true;
			
			for (int i = 0; i < controlScript.ShopToys.length; i++) {
				if ((int) controlScript.ShopToys[i] == id)
					controlScript.ShopToys[i] = 10001;
			}
			
			controlScript.MyMoney -= Cost;
			Instantiate (Resources.Load("Icon_Tick", typeof(GameObject)), transform.position, transform.rotation);
			
			
			Active = false;
			clickSound.Click ();
		}
	}
}
