/*
 * Spawns the shadow prefab here with its own rotation and binds its Shadow script to this object.
 */
using UnityEngine;

public class OwnShadow : MonoBehaviour {
	
	public GameObject shadow;

	// Use this for initialization
	void Start () {
		GameObject clone = (GameObject) Instantiate (shadow, transform.position, shadow.transform.rotation);
		Shadow script = (Shadow) clone.GetComponent(typeof(Shadow));
		script.@object = gameObject;
	}
}
