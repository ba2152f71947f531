/*
 * Keeps a projector shadow under its object, 0.7 of the object's height scale below it, sized to
 * 0.6 of its width scale.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	public GameObject @object;

	private Projector projector;

	// Use this for initialization
	void Start () {
		projector = (Projector) GetComponent (typeof (Projector));
		
		if (@object != null)
			transform.position = @object.transform.position - Vector3.up * @object.transform.lossyScale.y * .7f;
	}
	
	// Update is called once per frame
	void Update () {
		if (@object != null) {
			transform.position = @object.transform.position - Vector3.up * @object.transform.lossyScale.y * .7f;
			projector.orthographicSize = @object.transform.lossyScale.x * .6f;
		}
	}
}
