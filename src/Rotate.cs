using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public float speed = 0.2f;
	public bool rotate = false;
	
	private GameObject pivot;

	// Use this for initialization
	void Start () {
		// The camera is parented to a pivot at the world origin, so turning the pivot orbits the
		// camera round the origin while it keeps looking at it.
		pivot = new GameObject ();
		pivot.transform.position = Vector3.zero;
		transform.parent = pivot.transform;
		transform.LookAt (pivot.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		if (rotate)
			pivot.transform.RotateAround (Vector3.up, speed * Time.deltaTime);
	}
}
