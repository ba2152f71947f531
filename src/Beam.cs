using UnityEngine;

/// <summary>
/// Draws the gravity beam as a line from its origin to the caught toy while it is active.
/// </summary>
[RequireComponent (typeof (LineRenderer))]
public class Beam : MonoBehaviour {
	
	private Transform origin;
	private Transform target;
	private bool active = false;
	private LineRenderer line;

	void Start () {
		line = (LineRenderer) GetComponent (typeof (LineRenderer));
	}
	
	void Update () {
		line.enabled = active;
		if (active) {
			line.SetPosition (0, origin.position);
			line.SetPosition (1, target.position);
		}
	}
	
	public void SetOrigin (Transform o) {
		origin = o;
	}
	
	public void SetTarget (Transform t) {
		target = t;
	}
	
	public void ActivateBeam () {
		active = true;
	}
	
	public void DeactivateBeam () {
		active = false;
	}
}
