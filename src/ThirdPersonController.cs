using UnityEngine;

/// <summary>
/// The player's control of the dog: the arrow keys steer it on the ground (up +z, right +x), "left
/// shift" runs, "space" jumps, "a" attacks and "e" eats. AnimationController listens to its events.
/// </summary>
public class ThirdPersonController : MonoBehaviour
{
	public delegate void ControllerEvent();
	public ControllerEvent onJump;
	public ControllerEvent onAttack;
	public ControllerEvent onEating;

	public bool isAttacking;
	public bool isEating;
	// Walking lies between AnimationController's walkSpeed and runSpeed, running above runSpeed.
	public float walkingSpeed = 0.6f;
	public float runningSpeed = 2.0f;
	public float turningSpeed = 180.0f;
	public float jumpSpeed = 4.0f;
	public float groundDistance = 0.05f;

	Rigidbody body;
	Vector3 direction;

	public bool Grounded
	{
		get { return Physics.Raycast(transform.position + Vector3.up * groundDistance, Vector3.down, groundDistance * 2); }
	}

	void Start()
	{
		body = GetComponent<Rigidbody>();
		direction = transform.forward;
	}

	void Update()
	{
		Vector3 steer = Vector3.zero;
		if (Input.GetKey("up")) steer.z += 1;
		if (Input.GetKey("down")) steer.z -= 1;
		if (Input.GetKey("right")) steer.x += 1;
		if (Input.GetKey("left")) steer.x -= 1;
		// The dog keeps turning toward the direction last steered after the keys are released.
		if (steer.magnitude > 0)
			direction = steer;

		Vector3 move = steer.normalized * (Input.GetKey("left shift") ? runningSpeed : walkingSpeed);
		body.velocity = new Vector3(move.x, body.velocity.y, move.z);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), turningSpeed * Time.deltaTime);

		if (Input.GetKeyDown("space") && Grounded)
		{
			body.velocity = new Vector3(body.velocity.x, jumpSpeed, body.velocity.z);
			if (onJump != null) onJump();
		}
		if (Input.GetKeyDown("a") && !isAttacking)
		{
			isAttacking = true;
			if (onAttack != null) onAttack();
		}
		if (Input.GetKeyDown("e") && !isEating)
		{
			isEating = true;
			if (onEating != null) onEating();
		}
	}
}
