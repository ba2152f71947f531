using UnityEngine;

/// <summary>
/// Moves and turns the camera smoothly toward the transform it follows.
/// </summary>
public class CameraDist : MonoBehaviour {
	
	// A spot behind the player at first, the finish camera after the win
	public Transform follow;
	public float smooth = 5;
	
	void LateUpdate () {
		transform.position = Vector3.Lerp (transform.position, follow.position, Time.deltaTime * smooth);
		transform.rotation = Quaternion.Slerp (transform.rotation, follow.rotation, Time.deltaTime * smooth);
	}
	
	public void SetFollow (Transform t) {
		follow = t;
	}
}
