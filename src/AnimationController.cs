/*
 * Drives this character's legacy Animation clips from a small state machine. ThirdPersonController
 * jump, attack and eating events set the state and schedule timed Invoke callbacks that return it
 * to Normal or Falling, while FixedUpdate watches grounding to enter Landing. Update picks a clip
 * for each state; when the character stands still in Normal, ManageDogAnimation chooses a clip
 * from flags on the selected criminal's receiver script. LateUpdate then twists hub and spine in
 * opposite directions toward the direction of movement. Setup must fill the references before
 * Start checks them and subscribes to the controller.
 */
using UnityEngine;

[RequireComponent (typeof (ThirdPersonController))]
public class AnimationController : MonoBehaviour
{
	public Animation target;
	public Rigidbody rigidbody;
	public GameObject TargetCriminal;
	/// <summary>
	/// Candidate criminals; Setup reads receiver scripts only from element 0, so the array needs at
	/// least one entry before Start.
	/// </summary>
	public GameObject[] targetArr;

	public JustinMessageReceiver JustinmessageRecv;
	public level2 level2messageRecv;
	public BusEscapeScript BusEscapeScriptmessageRecv;
	public level3 level3messageRecv;
	public level4 level4messageRecv;
	public level5 level5messageRecv;
	public Leve7 level7messageRecv;
	public Level8 level8messageRecv;

	public GameObject dogAnimatinWalk;
	public bool dog_walk_chek=false;

	/// <summary>
	/// Index into targetArr; next_criminal_animation advances it but does not refresh the receiver
	/// fields that Setup filled.
	/// </summary>
	public int selected_criminal=0;

	public Transform   dogPosition;
	public Transform   root;
	public Transform   spine;
	public Transform   hub;
	public float walkSpeed = 0.2f;
	public float runSpeed = 1.0f;
	public float rotationSpeed = 6.0f;
	public float shuffleSpeed = 7.0f;
	public float runningLandingFactor = 0.2f;

	private enum CharacterState
	{
		Normal,
		Jumping,
		Falling,
		Landing,
		Attacking,
		Eating
	}
	/// <summary>
	/// Starting in Falling means the first grounded FixedUpdate calls OnLand, and the Landing delay
	/// settles the character into Normal.
	/// </summary>
	CharacterState state = CharacterState.Falling;
	ThirdPersonController controller;
	float currentRotation;
	Vector3 lastRootForward;
	/// <summary>
	/// Stays false after a jump until the body has been airborne at least once, so the
	/// still-grounded frames right after the jump do not land it at once.
	/// </summary>
	bool canLand = true;
	
	public void next_criminal_animation()
		{
		selected_criminal++;
		TargetCriminal=targetArr[selected_criminal];
			
		}
	/// <summary>
	/// Velocity with the vertical part removed; for example, (3, -9, 4) gives (3, 0, 4) with
	/// magnitude 5, which is compared against walkSpeed and runSpeed.
	/// </summary>
	Vector3 HorizontalMovement
	{
		get
		{
			return new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
		}
	}

	void Reset()
	{
		// A newly added or reset component has no criminals yet, so its own references are set first.
		target = GetComponent<Animation>();
		rigidbody = GetComponent<Rigidbody>();
		if (targetArr != null && targetArr.Length > 0)
			Setup();
	}

	void Setup()
	{
		selected_criminal=0;
		TargetCriminal = targetArr[selected_criminal];
		// Each receiver is assigned only when the criminal has that component; fields already set
		// in the Inspector are not cleared when the component is absent.
		if (TargetCriminal.GetComponent<level2>())
		{
			level2messageRecv = TargetCriminal.GetComponent<level2>();
		}

		if (TargetCriminal.GetComponent<BusEscapeScript>())
		{
			BusEscapeScriptmessageRecv = TargetCriminal.GetComponent<BusEscapeScript>();
		}

		if (TargetCriminal.GetComponent<JustinMessageReceiver>())
		{
			JustinmessageRecv = TargetCriminal.GetComponent<JustinMessageReceiver>();
		}
		if (TargetCriminal.GetComponent<level3>())
		{
			level3messageRecv = TargetCriminal.GetComponent<level3>();
		}
		if (TargetCriminal.GetComponent<level4>())
		{
			level4messageRecv = TargetCriminal.GetComponent<level4>();
		}
		if (TargetCriminal.GetComponent<level5>())
		{
			level5messageRecv = TargetCriminal.GetComponent<level5>();
		}

		if (TargetCriminal.GetComponent<Leve7>())
		{
			level7messageRecv = TargetCriminal.GetComponent<Leve7>();
		}

		if (TargetCriminal.GetComponent<Level8>())
		{
			level8messageRecv = TargetCriminal.GetComponent<Level8>();
		}


		if (target == null)
			target = GetComponent<Animation>();
		
		if (rigidbody == null)
			rigidbody = GetComponent<Rigidbody>();
		
		
		
	}

	void Start()
	{
		Setup();

		if (VerifySetup())
		{
			controller = GetComponent<ThirdPersonController>();
			controller.onJump += OnJump;
			controller.onAttack += OnAttack;
			controller.onEating += onEating;
		
			currentRotation = 0;
			lastRootForward = root.forward;
		}
	}


	bool VerifySetup()
	{
		// The checks short-circuit, so only the first missing reference is logged, and the
		// component is disabled, which stops its Update, FixedUpdate and LateUpdate.
		return VerifySetup(target, "target") &&
		VerifySetup(rigidbody, "rigidbody") &&
		VerifySetup(root, "root") &&
		VerifySetup(spine, "spine") &&
		VerifySetup(hub, "hub");
	}
	
	bool VerifySetup(Component component, string name)
	{
		if (component == null)
		{
			Debug.LogError("No " + name + " assigned. Please correct and restart.");
			enabled = false;
			return false;
		}
		
		return true;
	}

	
	void OnJump()
	{
		canLand = false;
		state = CharacterState.Jumping;
		print("Jumping ...........");
		// Fall runs once the Jump clip's length has passed; if the character is grounded by then,
		// the state stays Jumping and FixedUpdate handles the landing.
		Invoke("Fall", target["Jump"].length);
	}

	void OnAttack()
	{

	
		canLand = false;
		state = CharacterState.Attacking;
		print("Attacking ...........OnAttack");

		Invoke ("Attack", target ["Attack"].length);
		// With a 1.2 s Attack clip, the score runs at 0.6 s and Attack restores Normal at 1.2 s.
		Invoke ("AttackScoreCalculate",target["Attack"].length /2);

		controller.enabled = true;
	}

	void onEating()
	{
		// The controller stays disabled until EndEating at a fixed 2.8 s, whatever the Smelling
		// clip length; Smelling may also run earlier from its own clip-length timer.
		controller.enabled = false;
		canLand = false;
		state = CharacterState.Eating;
		print("Eating ...........OnAttack");
		
		Invoke ("Smelling", target ["Smelling"].length);
		Invoke("EndEating", 2.8f);

		Invoke ("EatScoreCalculate",target["Smelling"].length /2);
	}

	void EndEating()
	{
		Smelling ();
		controller.enabled=true;
	}

	void OnLand()
	{
		canLand = false;
		state = CharacterState.Landing;
		// The landing delay is shortened while moving; with a 1.0 s Land clip, a speed below
		// walkSpeed waits 1.0 s, otherwise 1.0 × 0.2 = 0.2 s.
		Invoke("Land", target["Land"].length * (HorizontalMovement.magnitude < walkSpeed ? 1.0f : runningLandingFactor));
	}

	void Attack()
	{

		print ("Lion Hit point yahan calculate hain ");
		state = CharacterState.Normal;

			controller.isAttacking = false;

	}

	void Smelling()
	{
		print ("Lion Hit point yahan calculate hain ");
		state = CharacterState.Normal;
			controller.isEating = false;
		
	}
	void EatScoreCalculate()
	{

		print("EatScoreCalculate score 5 ");

	}

	void AttackScoreCalculate()
	{

		print("AttackScoreCalculate score 5 ");
	}

	void Fall()
	{
		if (controller.Grounded)
			return;
		
		state = CharacterState.Falling;

	}

	void Land()
	{
		// A later event such as an attack may have changed the state during the Invoke delay; this
		// guard keeps a stale Land call from forcing Normal.
		if (state != CharacterState.Landing)
			return;
		
		state = CharacterState.Normal;
	}

	void FixedUpdate()
	{
		if (controller.Grounded)
		{
			// Landing starts from Falling, or from Jumping only after canLand was set while
			// airborne.
			if (state == CharacterState.Falling || (state == CharacterState.Jumping && canLand == true))
			{
				OnLand();
			}
		}
		else
		{
			if (state == CharacterState.Jumping)
				canLand = true;
		}
	}

	void Update()
	{
		Vector3 horizontalMovement;
	
		switch (state)
		{
		case CharacterState.Normal:
			horizontalMovement = HorizontalMovement;

			
			if (horizontalMovement.magnitude < walkSpeed)
			{
				// Shuffling
				if (Vector3.Angle(lastRootForward, root.forward) > 1)
				{
					target.Play("Land");
					lastRootForward = Vector3.Slerp(lastRootForward, root.forward, Time.deltaTime * shuffleSpeed);
				}
				else
				{
					ManageDogAnimation();
						
				}
			}
			else
			{
				// An angle over 91 degrees between facing and movement means moving backward, so
				// both clips play in reverse.
				target["Run" ].speed = Vector3.Angle(root.forward, horizontalMovement) > 91 ? -0.7f : 0.7f;
				target["Walk"].speed = Vector3.Angle(root.forward, horizontalMovement) > 91 ? -1.0f : 1.0f;
				
				if (horizontalMovement.magnitude < runSpeed)
				{
					target.Play("Walk");
				}
				else if (target["Walk"].speed == 1.0f || target["Run" ].speed == 1.0f)
				{
					target.Play("Run");
				}
				
				lastRootForward = root.forward;
			}

			
			break;
		case CharacterState.Jumping:
			target.CrossFade("Jump");
			break;
		case CharacterState.Falling:
			target.CrossFade("fall");
			break;
		case CharacterState.Landing:
			target.CrossFade("Land");
			break;
		case CharacterState.Attacking:
			target.CrossFade("Attack");	
			break;
		case CharacterState.Eating:
			target.CrossFade("Smelling");	
			break;
		}
	}
	void ManageDogAnimation()
	{
		// The first receiver found wins, in the order Justin, BusEscape, level2, level3, level4,
		// level5, level7, level8; with none present, Idle plays.
		if (JustinmessageRecv) {
			if (JustinmessageRecv.isGoingFast) {
				// The latch makes later calls fall through to Idle instead of Walk, even after
				// isGoingFast clears; the other dog is stopped and snapped to dogPosition.
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
					target.Play ("Barking");

			} else if (JustinmessageRecv.gogogo) {
				target.Play("Run");
											
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		} else if (BusEscapeScriptmessageRecv) {
			if (BusEscapeScriptmessageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (BusEscapeScriptmessageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		} else if (level2messageRecv) {
			if (level2messageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (level2messageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		} else if (level3messageRecv) {
			if (level3messageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (level3messageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		} else if (level4messageRecv) {
			if (level4messageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (level4messageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		} else if (level5messageRecv) {
			if (level5messageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (level5messageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		}
		else if (level7messageRecv) {
			if (level7messageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (level7messageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		} else if (level8messageRecv) {
			if (level8messageRecv.isGoingFast) {
				dog_walk_chek = true;
				dogAnimatinWalk.animation.Stop ();
				dogAnimatinWalk.transform.position=dogPosition.position;
				dogAnimatinWalk.transform.rotation=dogPosition.rotation;
				target.Play ("Barking");
				
			} else if (level8messageRecv.gogogo) {
				target.Play("Run");
				
			} else if (!dog_walk_chek) {
				target.Play ("Walk");
			} else {
				target.Play("Idle");
			}
		}

			else {
			target.Play("Idle");
		}

	}

	void LateUpdate()
	{
		float angle = 0;
		Vector3 horizontalMovement = HorizontalMovement;
		
		if (horizontalMovement.magnitude >= walkSpeed)
		{
			angle = Vector3.Angle(horizontalMovement, new Vector3(root.forward.x, 0, root.forward.z));
			// If the movement lies closer to the left side (-right), the angle becomes negative,
			// giving a signed turn.
			if (Vector3.Angle(horizontalMovement, root.right) > Vector3.Angle(horizontalMovement, root.right * -1))
			{
				angle *= -1;
			}
			
			if (Mathf.Abs(angle) > 91)
			{
				// Backward movement is folded toward the front; for example, -120 becomes 60 and
				// 120 becomes -60, matching the reversed clips in Update.
				angle += angle > 0 ? -180 : 180;
			}
		}
		
		// Smooths the twist; from 0 toward 60 with deltaTime 0.02 and rotationSpeed 6, t = 0.12,
		// so currentRotation becomes 7.2.
		currentRotation = Mathf.Lerp(currentRotation, angle, Time.deltaTime * rotationSpeed);
		
		// Hub and spine turn by equal and opposite amounts around root.up, so the part below hub
		// turns toward the movement while spine turns back.
		hub.RotateAround(hub.position, root.up, currentRotation);
		spine.RotateAround(spine.position, root.up, currentRotation * -1);
	}
}
