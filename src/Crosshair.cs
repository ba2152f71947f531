using UnityEngine;

/// <summary>
/// Draws the crosshair at the centre of the screen, where the gravity beam aims.
/// </summary>
public class Crosshair : MonoBehaviour {
	
	public Texture2D texture;
	
	void OnGUI () {
		GUI.DrawTexture (new Rect (Screen.width/2 - texture.width/2, Screen.height/2 - texture.height/2, texture.width, texture.height), texture);
	}
}
