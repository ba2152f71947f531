/*
 * A variant mover in which thrust is an intensity subtracted from gravity, not a switch that
 * replaces it. On the ground it walks and jumps like Movement. In the air, input adds to velocity,
 * drag acts on axes without input and the whole speed is capped. Holding Jump ramps
 * thrustIntensity up at thrustAcc, and releasing it lets it decay at thrustDecay.
 */
using UnityEngine;

public class MovementTest : MonoBehaviour {
	public float speed = 6f;
	public float jumpSpeed = 8f;
	public float thrustSpeed = 20f;
	public float airSpeed = 10f;
	public float rotationSpeed = 1f;
	public float gravity = 15f;
	public float jumpCooldown = 1f;
	public float mouseSensitivity = 2f;
	public float horizontalCameraAcceleration = 20f;
	public float thrustAcc = 20f;
	public float thrustDecay = 3f;
	public float airDeaccel = 1;
	
	private float lastJumpTimer;
	private Vector3 moveDirection;
	private float mouseX;
	/// <summary>
	/// Upward acceleration set against gravity: at 20 against gravity 15, the net is 5 upward.
	/// </summary>
	private float thrustIntensity;
	private bool jumping = false;
	
	private CharacterController controller;
	private Animator animator;
	
	void Start () {
		Screen.lockCursor = true;
		
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		animator = (Animator) GetComponentInChildren(typeof(Animator));
	}

	void Update() {			
		// Lower jumping timer
		if (lastJumpTimer > 0)
			lastJumpTimer -= Time.deltaTime;
		
		// Get input
		float v = 0;
		float h = 0;
		if (!Input.GetButton ("Fire2")) {
			h = Input.GetAxis("Horizontal");
			v = Input.GetAxis("Vertical");
		}

		
		if (controller.isGrounded) {
			moveDirection = new Vector3(h, 0, v);
			if (moveDirection.magnitude > 1f)
				moveDirection.Normalize();
			// Match local to global directions
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			// Only forward input drives SpeedScale here, and only on the ground.
			animator.SetFloat ("SpeedScale", v);
			
			if (Input.GetButtonDown ("Jump") && lastJumpTimer <= 0) {
				moveDirection.y = jumpSpeed;
				animator.SetBool ("Jump", true);
				lastJumpTimer = jumpCooldown;
				jumping = true;
			} else
				animator.SetBool ("Jump", false);
			
		} else {
			animator.SetBool ("Jump", false);
			if (jumping) {
				// Falling with Jump held after a jump starts thrust at full strength at once.
				if (moveDirection.y < 0 && Input.GetButton ("Jump")) {
					jumping = false;
					thrustIntensity = thrustSpeed;
				}
			} else {
				if (Input.GetButton ("Jump")) {
					thrustIntensity = Mathf.Lerp (thrustIntensity, thrustSpeed, thrustAcc * Time.deltaTime);
					particleSystem.Emit (1);
				} else
					thrustIntensity = Mathf.Lerp (thrustIntensity, 0, thrustDecay * Time.deltaTime);
			}
			
			// Air input accelerates the velocity instead of setting it, so momentum carries.
			moveDirection += transform.TransformDirection( new Vector3(h, 0, v) ) * airSpeed * Time.deltaTime;
			
			// Drift slows down only on an axis that has no input.
			if (Mathf.Abs (h) < 0.1f)
				moveDirection.x = Mathf.Lerp (moveDirection.x, 0, airDeaccel * Time.deltaTime);
			
			// Eases the drift toward zero only on an axis that has no input.
			if (Mathf.Abs (v) < 0.1f)
				moveDirection.z = Mathf.Lerp (moveDirection.z, 0, airDeaccel * Time.deltaTime);
			
			// The cap counts vertical speed too: (12,16,0) becomes (6,8,0) at airSpeed 10.
			if (moveDirection.magnitude > airSpeed)
				moveDirection = moveDirection.normalized * airSpeed;
		}

		// Thrust above gravity makes the player rise; thrust at 15 exactly cancels gravity.
		moveDirection.y -= (gravity - thrustIntensity) * Time.deltaTime;
		
		controller.Move(moveDirection * Time.deltaTime);
		
		// Rotate around y-axis
		float _mouseX = 0;
		if (!Input.GetButton ("Fire2")) {
			_mouseX = Input.GetAxis("Mouse X");
		}
		mouseX = Mathf.Lerp (mouseX, _mouseX, Time.deltaTime * horizontalCameraAcceleration);
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * mouseX * mouseSensitivity * rotationSpeed);
	}
}
