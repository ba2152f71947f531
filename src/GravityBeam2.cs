/*
 * Lets the player grab a "Toy"-tagged object with a beam, hold it with a joint, turn it, and let
 * it go. The first Fire1 press casts a ray from the screen centre and attaches the hit toy; the
 * next press drops it. While a toy is held, holding Fire2 unpins it from the joint, fixes its
 * position and turns it with the mouse; releasing Fire2 pins it back. The fields beaming,
 * catchedObject and joint carry this state between frames, and the Animator's "Beaming" flag
 * mirrors beaming every frame.
 */
using UnityEngine;

[RequireComponent (typeof (Beam))]
public class GravityBeam2 : MonoBehaviour {
	
	public Transform origin;
	public float maxCatchingDistance = 1000;
	public float rotationSpeed = 10;
	public AudioClip audioShot;
	public AudioClip audioRotate;
	
	private Beam beam;
	private bool beaming = false;
	private GameObject catchedObject;
	/// <summary>
	/// Caps each mouse axis per frame to the range -0.5 to 0.5 before it is scaled by
	/// rotationSpeed, so at the default of 10 one frame turns the toy at most 5 degrees per axis.
	/// </summary>
	private float MAX_ROTATION_SPEED = .5f;
	private FixedJoint joint;
	/// <summary>
	/// Break limits per unit of mass; CreateJoint multiplies them by the toy's mass.
	/// </summary>
	private float breakForce = 200;
	private float breakTorque = 200;
	
	private CharacterController controller;
	private Animator animator;
	
	void Start () {
		beam = (Beam) GetComponent(typeof(Beam));
		beam.SetOrigin (origin);
		
		controller = (CharacterController) transform.root.gameObject.GetComponent(typeof(CharacterController));
		animator = (Animator) transform.root.gameObject.GetComponentInChildren(typeof(Animator));
	}
	
	void Update () {
		if (beaming) {
			if (Input.GetButtonDown ("Fire2")) {
				// Destroying the joint and freezing only position replaces FreezeRotation, so
				// MoveRotation below can turn the toy while it hangs in place.
				Destroy (joint);
				catchedObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
			}
			// Rotate object
			if (Input.GetButton ("Fire2") ) {
				// Holding LeftShift sends horizontal mouse movement to a roll around
				// transform.forward instead of a yaw.
				float cursorH = (Input.GetKey (KeyCode.LeftShift) ? 0 : Input.GetAxis ("Mouse X")), 
					cursorV = Input.GetAxis ("Mouse Y"),
					lookupDown = (Input.GetKey (KeyCode.LeftShift) ? Input.GetAxis ("Mouse X") : 0);
				
				// Clamp speed
				float hRot = cursorH >= 0 ? Mathf.Min (cursorH, MAX_ROTATION_SPEED) : Mathf.Max (cursorH, -MAX_ROTATION_SPEED),
					vRot = cursorV >= 0 ? Mathf.Min (cursorV, MAX_ROTATION_SPEED) : Mathf.Max (cursorV, -MAX_ROTATION_SPEED),
					lookRot = lookupDown >= 0 ? Mathf.Min (lookupDown, MAX_ROTATION_SPEED) : Mathf.Max (lookupDown, -MAX_ROTATION_SPEED);
				
				// Calculate rotation
				Vector3 vVec = (transform.right * -vRot) * rotationSpeed,
					lVec = (transform.forward * lookRot) * rotationSpeed;
				// Pitch about this object's right axis, then roll about its forward axis, then
				// world yaw, all on top of the current rotation. For example, Mouse Y of 0.8
				// clamps to 0.5 and becomes -5 along transform.right. Holding R replaces all this
				// with a Slerp toward identity by deltaTime times rotationSpeed, about a sixth of
				// the way per frame at 60 fps.
				Quaternion rot = Quaternion.Euler (vVec.x, vVec.y, vVec.z) * Quaternion.Euler (lVec.x, lVec.y, lVec.z) * Quaternion.Euler (0, (hRot) * rotationSpeed, 0) * catchedObject.transform.rotation;
				
				// Reset object's rotation
				if (Input.GetKey (KeyCode.R))
					rot = Quaternion.Slerp (catchedObject.transform.rotation, Quaternion.identity, Time.deltaTime * rotationSpeed);
				
				// Apply rotation
				catchedObject.rigidbody.MoveRotation (rot);
			}
			// Continue moving caught object
			if (Input.GetButtonUp ("Fire2")) {
				// When Fire2 is released the joint its press took is made again and position is freed,
				// so the toy follows the beam once more.
				if (!joint)
					CreateJoint();
				// Returning to FreezeRotation lets the joint carry the toy without it tumbling.
				catchedObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			}
		}
		
		// Fire!
		if (Input.GetButtonDown ("Fire1")) {
			if (beaming == false) {
				RaycastHit hit = new RaycastHit();
				// The ray goes through the centre of the screen, not through the mouse position.
				Ray ray = Camera.main.ScreenPointToRay (new Vector2(Screen.width/2, Screen.height/2));
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.gameObject.tag == "Toy"){
						// Range is measured from the beam origin to the hit point, not from the
						// camera.
						if ((hit.point-origin.position).magnitude < maxCatchingDistance) {
							audio.PlayOneShot(audioShot);
							// The root object is attached, so a hit on a child collider grabs the
							// whole toy; that root needs the rigidbody.
							AttachObject (hit.collider.gameObject.transform.root.gameObject);
						}
					}
				}
			} else if (beaming == true) {
				
				DeattachObject();
			}
		}
		
		// Animation
		animator.SetBool("Beaming", beaming);
	}
	
	/// <summary>
	/// Turns gravity off, smooths motion with interpolation and freezes rotation before targeting
	/// the beam and joining, so the toy floats steadily in front of the player.
	/// </summary>
	public void AttachObject (GameObject o) {
		catchedObject = o;
		
		catchedObject.rigidbody.useGravity = false;
		catchedObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		
		catchedObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		
		beam.SetTarget ( catchedObject.transform.root );
		beam.ActivateBeam();
		CreateJoint ();
		beaming = true;
	}
	
	/// <summary>
	/// The null check lets a toy that no longer exists be dropped; the beam and joint are cleared
	/// in every case.
	/// </summary>
	public void DeattachObject () {
		if (catchedObject != null) {
			catchedObject.rigidbody.useGravity = true;
			catchedObject.rigidbody.interpolation = RigidbodyInterpolation.None;
			catchedObject.rigidbody.constraints = RigidbodyConstraints.None;
		}
		beam.DeactivateBeam();
		Destroy (joint);
		
		catchedObject = null;
		beaming = false;
	}
	
	public void CreateJoint () {
		// The joint sits on this object and binds the toy's rigidbody to it; a toy of mass 2 gets
		// a break force and torque of 400.
		joint = (FixedJoint) gameObject.AddComponent (typeof (FixedJoint));
		joint.connectedBody = catchedObject.rigidbody;
		// Break force and torque scale with mass, so heavier toys need a larger pull before they drop.
		joint.breakForce = breakForce * catchedObject.rigidbody.mass;
		joint.breakTorque = breakTorque * catchedObject.rigidbody.mass;
	}
	
	/// <summary>
	/// Unity calls this when the joint exceeds its limits, so a pull that is too hard drops the
	/// toy.
	/// </summary>
	public void OnJointBreak (float breakForce) {
		DeattachObject ();
		
	}
}
