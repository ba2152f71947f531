/*
 * Drives the player's CharacterController: walking with a jump cooldown, air steering, a thrust
 * state and mouse yaw, with results fed to the Animator. A jump sets jumping; falling with Jump
 * held, or a second Jump press within MIN_UNTHRUST_TIME, switches to thrusting, and another quick
 * double press ends it. Landing clears both states. Holding Fire2 blocks walk input and yaw,
 * leaving the mouse to the held toy.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	public float speed = 6f;
	public float jumpSpeed = 8f;
	public float thrustSpeed = 20f;
	public float airSpeed = 10f;
	public float rotationSpeed = 1f;
	public float gravity = 15f;
	public float jumpCooldown = 1f;
	public float mouseSensitivity = 2f;
	public float horizontalCameraAcceleration = 20f;
	public float airDeaccel = 1;
	public float thrustAcc = 5.0f;
	
	private float lastJumpTimer;
	private Vector3 moveDirection;
	private float mouseX;
	private bool jumping = false;
	private bool thrusting = false;
	
	private float lastJumpDown = 0;
	/// <summary>
	/// Two Jump presses less than 0.5 s apart count as a double tap, which toggles thrust.
	/// </summary>
	private float MIN_UNTHRUST_TIME = .5f;
	
	private CharacterController controller;
	private Animator animator;
	private ParticleSystem particles;
	
	void Start () {
		Screen.lockCursor = true;
		
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		animator = (Animator) GetComponentInChildren(typeof(Animator));
		particles = (ParticleSystem) GetComponentInChildren(typeof(ParticleSystem));
		animator.SetLayerWeight (1, 1);
		animator.SetLayerWeight (2, 2);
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
			thrusting = false;
			jumping = false;
			if (audio.isPlaying)
				audio.Stop ();
			
			moveDirection = new Vector3(h, 0, v);
			// Keeps diagonals from being faster: input (1,0,1) has length 1.414 and is cut to 1.
			if (moveDirection.magnitude > 1f)
				moveDirection.Normalize();
			// Match local to global directions
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			// lastJumpDown is recorded so that a quick second press in the air can start thrust.
			if (Input.GetButtonDown ("Jump") && lastJumpTimer <= 0) {
				moveDirection.y = jumpSpeed;
				animator.SetBool ("Jump", true);
				lastJumpTimer = jumpCooldown;
				lastJumpDown = Time.time;
				jumping = true;
			} else
				animator.SetBool ("Jump", false);
			
		} else {
			// In the air, horizontal speed comes fresh from input at airSpeed each frame, while
			// vertical speed carries over from the last frame.
			float recordedY = moveDirection.y;
			
			moveDirection = new Vector3(h, 0, v);
			if (moveDirection.magnitude > 1f)
				moveDirection.Normalize();
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= airSpeed;
			moveDirection.y = recordedY;
			
			if (jumping) {
				
				if (Input.GetButtonDown ("Jump")) {
					if (Time.time - lastJumpDown < MIN_UNTHRUST_TIME) {
						thrusting = true;
						jumping = false;
					}
					
					lastJumpDown = Time.time;
				}
				
				// Holding Jump once the jump starts falling also switches to thrust.
				if (moveDirection.y < 0 && Input.GetButton ("Jump")) {
					jumping = false;
					thrusting = true;
				}
			} else {
				if (thrusting) {
					particles.Emit (1);
					if (!audio.isPlaying)
						audio.Play ();
					
					if (Input.GetButtonDown ("Jump")) {
						if (Time.time - lastJumpDown < MIN_UNTHRUST_TIME) {
							thrusting = false;
						}
						
						lastJumpDown = Time.time;
					}
					// Since Lerp clamps its factor to 1, a factor of deltaTime times 500 zeroes y
					// at normal frame rates, and the lerp that follows starts from 0.
					if (Input.GetButton ("Fire2"))
						moveDirection.y = Mathf.Lerp (moveDirection.y, 0, Time.deltaTime * thrustAcc * 100);
					// Eases vertical speed toward thrustSpeed: at 60 fps the factor is about
					// 0.083, so speed 0 becomes about 1.7 in one frame.
					if (Input.GetButton ("Jump"))
						moveDirection.y = Mathf.Lerp (moveDirection.y, thrustSpeed, Time.deltaTime * thrustAcc);
					else if (Input.GetKey (KeyCode.LeftShift))
						moveDirection.y = Mathf.Lerp (moveDirection.y, -thrustSpeed, Time.deltaTime * thrustAcc);
					else
						moveDirection.y = Mathf.Lerp (moveDirection.y, 0, Time.deltaTime * thrustAcc);
				} else if (audio.isPlaying)
					audio.Stop ();
				else if (!thrusting) {
					moveDirection.y = recordedY;
				}
			}
		}
		
		// Gravity is skipped while thrusting; then vertical speed comes only from the lerps above.
		if (!thrusting)
			moveDirection.y -= gravity * Time.deltaTime;
		
		// Move takes a displacement, hence the velocity is scaled by deltaTime.
		controller.Move(moveDirection * Time.deltaTime);
		
		// Rotate around y-axis
		float _mouseX = 0;
		if (!Input.GetButton ("Fire2")) {
			_mouseX = Input.GetAxis("Mouse X");
		}
		// Smooths yaw input so turning ramps up and down instead of snapping.
		mouseX = Mathf.Lerp (mouseX, _mouseX, Time.deltaTime * horizontalCameraAcceleration);
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * mouseX * mouseSensitivity * rotationSpeed);
		
		animator.SetFloat ("VerticalAxis", v);
		animator.SetFloat ("HorizontalAxis", h);
		// Positive when sideways input is stronger than forward input.
		animator.SetFloat ("AxisDiff", Mathf.Abs(h) - Mathf.Abs (v));
		animator.SetFloat ("SpeedScale", Mathf.Max(Mathf.Abs (v), Mathf.Abs(h)));
	}
}
