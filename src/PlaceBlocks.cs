/*
 * Edits a grid of blocks with the mouse. Each frame a preview cube snaps to the grid cell under
 * the cursor. A left click destroys a "Cube"-tagged object, and a right click places a cube in the
 * adjacent cell.
 */
using UnityEngine;

public class PlaceBlocks : MonoBehaviour {
	
	public GameObject cube;
	public GameObject invisCube;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray shootRay = camera.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		Vector3 pos;
		if (Physics.Raycast (shootRay, out hit)) {
			// The small 0.1 nudge keeps the preview just off the surface it touches.
			pos = hit.point + hit.normal * 0.1f;
			// Rounding the absolute value and putting the sign back makes negatives mirror
			// positives: -2.6 becomes -3.
			pos.x = ((pos.x >= 0)?1:-1) * Mathf.Round (Mathf.Abs (pos.x));
			pos.y = ((pos.y >= 0)?1:-1) * Mathf.Round (Mathf.Abs (pos.y));
			pos.z = ((pos.z >= 0)?1:-1) * Mathf.Round (Mathf.Abs (pos.z));
			invisCube.transform.position = pos;
		}
		
		if (Input.GetMouseButtonDown(0)) {
			if (Physics.Raycast (shootRay, out hit)) {
				if (hit.collider.gameObject.tag == "Cube") {
					Destroy (hit.collider.gameObject);
				}
			}
		}
		
		if (Input.GetMouseButtonDown (1)) {
			if (Physics.Raycast (shootRay, out hit)) {
				// A 0.5 step along the normal reaches into the next cell, so the new cube lands
				// beside the hit face.
				pos = hit.point + hit.normal * 0.5f;
				pos.x = ((pos.x >= 0)?1:-1) * Mathf.Round (Mathf.Abs (pos.x));
				pos.y = ((pos.y >= 0)?1:-1) * Mathf.Round (Mathf.Abs (pos.y));
				pos.z = ((pos.z >= 0)?1:-1) * Mathf.Round (Mathf.Abs (pos.z));
				Instantiate (cube, pos, Quaternion.identity);
			}
		}
	}
}
