/*
 * Runs a scripted chase sequence for one criminal character. Start hides the bomb, camera, hint
 * and UI objects, and then a chain of delayed Invoke calls takes the criminal through picking up a
 * bomb, leaving faster along its SWS spline, and handing control back to the player. After
 * DogAttacked, the criminal stops and the cameras switch. After fixed delays, the shared
 * GameController counter decides whether the sequence moves on to another criminal. isBombPlaced
 * is the flag most steps read and write, and the Invoke delays set the order in which the steps
 * run.
 */
using System;
using System.Collections;
using UnityEngine;


public class level3 : MonoBehaviour
{
	
	/// <summary>
	/// Reset through reset_arrow each time MoveToCriminal advances to another criminal.
	/// </summary>
	public ArrowHandler Arrow_script;
	 
	
	/// <summary>
	/// Looked up in Start on this object or a child; its CriminalActivity and DogCatchCriminal
	/// bools drive the criminal's animations.
	/// </summary>
	Animator animator;
	
	public GameObject Bomb;
	
	public GameObject BombImage;
	
	public GameObject BombREMOTE;
	
	public GameObject BombREMOTEInDog;
	
	public GameObject BombREMOTEInSargent;
	 
	/// <summary>
	/// Works as a toggle: initialAnim and cam_true set it back to false when they find it true, so
	/// a second call undoes the first. Bar_Out, BombPlaced and CriminalActivityDone force it to
	/// true.
	/// </summary>
	public bool isBombPlaced;
	
	/// <summary>
	/// True only from CriminalActivityDone until CriminalGoingFast runs 3 seconds later.
	/// </summary>
	public bool isGoingFast;
	
	/// <summary>
	/// Raised by CriminalGoingFast and cleared by StoryEnd 2 seconds later, so it marks a short
	/// window just after the speed-up.
	/// </summary>
	public bool gogogo = false;
	
	public bool EndingScene;
	
	public GameObject HelpText1;
	
	public GameObject HelpText2;
	
	public GameObject HelpText3;
	
	public GameObject gobackText;
	
	public GameObject DeactivationText;
	
	public GameObject FinishingCamera;
	
	public GameObject EndingCamera;
	
	public GameObject SargentFinishingCamera;
	
	public GameObject DiffuseButton;
	
	public GameObject Dog;
	
	public GameObject Sargent;
	
	public bool isDogCatchCriminal;
	
	public GameObject JoyStickController;
	
	public GameObject GameUIController;
	
	public Transform dogPosition;
	
	public GameObject BlackOut;
	
	/// <summary>
	/// Spline speed the criminal switches to in CriminalGoingFast.
	/// </summary>
	public float CriminalSpeed = 8f;
	
	/// <summary>
	/// Copied into GameTimer.seconds in Start, so the timer begins from this value, 300 by default.
	/// </summary>
	public float levelTime = 300;
	
	public Timer GameTimer;
	
	public Light Bomblight;
	
	public GameObject criminal_cam;
	
	public GameObject criminal_door;
	
	
	/// <summary>
	/// Destroyed in MoveToCriminal once the sequence has finished with the current criminal.
	/// </summary>
	public GameObject justin;
	
	/// <summary>
	/// Its counter decides, in DiffuseButtonDisabling and MoveToCriminal, whether another criminal
	/// follows.
	/// </summary>
	public GameController gamecontroller_script;
	
	public AnimationController animation_obj;
	
	
	/// <summary>
	/// Replaced in Start by the SoundController on the MainCamera-tagged object, so a value
	/// assigned here is overwritten.
	/// </summary>
	public SoundController SoundMaster;
	 
	private void Start()
	{
		this.GameTimer.seconds = this.levelTime;
		this.animator = base.GetComponentInChildren<Animator>();
		// Each optional object is null-checked, so an unassigned field is skipped instead of
		// throwing; only HelpText1 and criminal_door start shown.
		if (this.BombImage)
		{
			this.BombImage.SetActive(false);
		}
		if (this.BombREMOTE)
		{
			this.BombREMOTE.SetActive(false);
		}
		if (this.Bomb)
		{
			this.Bomb.SetActive(false);
		}
		if (this.BlackOut)
		{
			this.BlackOut.SetActive(false);
		}
		if (this.BombREMOTEInDog)
		{
			this.BombREMOTEInDog.SetActive(false);
		}
		if (this.HelpText1)
		{
			this.HelpText1.SetActive(true);
		}
		if (this.HelpText2)
		{
			this.HelpText2.SetActive(false);
		}
		if (this.HelpText3)
		{
			this.HelpText3.SetActive(false);
		}
		if (this.DeactivationText)
		{
			this.DeactivationText.SetActive(false);
		}
		if (this.FinishingCamera)
		{
			this.FinishingCamera.SetActive(false);
		}
		if (this.EndingCamera)
		{
			this.EndingCamera.SetActive(false);
		}
		if (this.gobackText)
		{
			this.gobackText.SetActive(false);
		}
		if (this.SargentFinishingCamera)
		{
			this.SargentFinishingCamera.SetActive(false);
		}
		if (this.DiffuseButton)
		{
			this.DiffuseButton.SetActive(false);
		}
		if (this.GameUIController)
		{
			this.GameUIController.SetActive(false);
		}
		if (this.criminal_cam)
		{
			this.criminal_cam.SetActive(false);
		}
		if (this.criminal_door)
		{
			this.criminal_door.SetActive(true);
		}
		// FindGameObjectWithTag returns null when no object has the MainCamera tag, and
		// GetComponent then throws a NullReferenceException.
		this.SoundMaster = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SoundController>();
		
		// The joystick is turned off through a delayed call, so this happens after Start has
		// returned; JoyStickController is used without a null check and must be assigned.
		base.Invoke("initDefaultValues", 0.001f);
	}
	
	private void initDefaultValues()
	{
		this.JoyStickAndTouchEnableDisable(false);
	}
	
	private void JoystickControl(bool stop)
	{
	}
	
	private void JoyStickAndTouchEnableDisable(bool active)
	{
		this.JoyStickController.SetActive(active);
	}
	
	private void PrintText(string text)
	{
		Debug.Log(text);
	}
	
	
	/// <summary>
	/// Shows the criminal camera only while isBombPlaced is false; if the flag is set, it clears
	/// the flag instead and leaves the camera as it is.
	/// </summary>
	private void cam_true(GameObject obj)
	{		
		if (!this.isBombPlaced){
			this.criminal_cam.SetActive(true);
		}
		else{
			this.isBombPlaced=false;
		}
		

	}
	
	//to play the animation when the criminal picks up a bomb from _BombArea
	private void initialAnim(GameObject Obj)
	{

		// When the flag is false, the criminal stops and the timed sequence starts; when it is
		// true, the call only clears it, so the next call would start the sequence again.
		if (!this.isBombPlaced)
		{
			Debug.Log ("Name "+Obj.name) ;
			this.animator.SetBool("CriminalActivity", true);
			SWS.splineMove myMove = base.GetComponent<SWS.splineMove>();
			myMove.Pause();
			this.HelpText2.SetActive(true);
			
			
			// Timeline from this call: Bar_Out hides the door at 3 s and CriminalActivityDone
			// resumes the spline at 5 s. cam_off follows at 6 s, Alert at 6.5 s, CriminalGoingFast
			// at 8 s and StoryEnd at 10 s.
			base.Invoke("Bar_Out",3f);
			base.Invoke("CriminalActivityDone", 5f);
			// Set after scheduling, so a repeat call during the 5 s pause takes the else branch
			// and clears the flag instead of scheduling a second run; Bar_Out sets it to true
			// again at 3 s.
			this.isBombPlaced = true;
		}
		else{
			this.isBombPlaced=false;
		}
		
		
	}
	
	//to destroy the criminal door after 3 seconds
	private void Bar_Out()
	{
		this.criminal_door.SetActive(false);
		this.isBombPlaced = true;
		
	}
	
	
	/// <summary>
	/// Marks the bomb as placed and shows the bomb, its remote and its image, each only when
	/// assigned.
	/// </summary>
	private void BombPlaced()
	{
		this.isBombPlaced = true;
		if (this.Bomb)
		{
			this.Bomb.SetActive(true);
		}
		if (this.BombREMOTE)
		{
			this.BombREMOTE.SetActive(true);
		}
		if (this.BombImage)
		{
			this.BombImage.SetActive(true);
		}
	}
	
	
	private void CriminalActivityDone()
	{
		this.isBombPlaced = true;
		SWS.splineMove myMove = base.GetComponent<SWS.splineMove>();
		this.animator.SetBool("CriminalActivity", false);
		// Resumes at the spline's current speed; the faster CriminalSpeed is applied only 3 s
		// later, in CriminalGoingFast.
		myMove.Resume();
		this.isGoingFast = true;
		
		
		base.Invoke("cam_off",1f);
		
		this.HelpText2.SetActive(true);
		base.Invoke("CriminalGoingFast", 3f);
		base.Invoke("Alert",1.5f);
		
		
	}
	
	
	//to make camera off after 1 seconds
	private void cam_off()
	{
		this.criminal_cam.SetActive(false);
		
	}
	
	//to make the criminal alert for boss
	private void Alert()
	{
		this.HelpText3.SetActive(true);

	}
	
	
	private void CriminalGoingFast()
	{
		SWS.splineMove myMove = base.GetComponent<SWS.splineMove>();
		// Control returns to the player here: the spline speed becomes CriminalSpeed (8 by
		// default), and the joystick and game UI are turned on.
		myMove.ChangeSpeed(this.CriminalSpeed);
		this.gogogo = true;
		this.isGoingFast = false;
		this.JoyStickAndTouchEnableDisable(true);
		this.GameUIController.SetActive(true);
		
		base.Invoke("StoryEnd", 2f);
	}
	
	
	private void StoryEnd()
	{
		this.gogogo = false;
	}
	
	
	/// <summary>
	/// Changes only the yaw and keeps the x and z rotation; for example, (10, 45, 0) with newRot 90
	/// becomes (10, 90, 0).
	/// </summary>
	private void RotateSprite(float newRot)
	{
		Vector3 eulerAngles = base.transform.eulerAngles;
		eulerAngles.y = newRot;
		base.transform.eulerAngles = eulerAngles;
	}
	
	
	private void OnCollisionEnter(Collision collision)
	{
	}
	
	
	private void GobackToSargentText()
	{
		this.gobackText.SetActive(true);

	}
	
	
	
	
	//calling the doggie attacked function to stop the criminal movement and walk backwards
	public void DogAttacked()
	{
		// Only schedules the reaction; DogAttackedDone runs 0.3 s later.
		base.Invoke("DogAttackedDone", 0.3f);
	}
	
	
	//stop the criminal movement and play walk backwards animation and camera change animation
	private void DogAttackedDone()
	{
		Debug.Log(base.gameObject.name + " IN the attachekd FUNCTION.....................");
		this.animator.SetBool("DogCatchCriminal", true);
		SWS.splineMove myMove = base.GetComponent<SWS.splineMove>();
		myMove.Pause();
		this.GameUIController.SetActive(false);
		this.FinishingCamera.SetActive(true);
		
		
		base.Invoke("DiffuseButtonDisabling", 9f);
		// Measured from this call, GobackToSargentText fires at 7 s and DiffuseButtonDisabling at
		// 9 s, so the hint appears 2 s before the camera switch even though it is scheduled
		// second.
		base.Invoke("GobackToSargentText", 7f);
	}
	
	
	private void Update()
	{
		
	}
	
	
	//calling the sargent to come near the criminal without the remote showing black out and then Joystick disabled
	private void WaittoPressRedButton()
	{
		this.BlackOut.SetActive(true);
		base.Invoke("WaittoPressRedButtonActive", 2f);
	}
	
	
	//camera changes to the sargent move position, Also the dog is halted to his position ( without remote )
	private void WaittoPressRedButtonActive()
	{
		this.SargentFinishingCamera.SetActive(true);
		// Snaps the dog straight to dogPosition's position and rotation instead of moving it
		// there.
		this.Dog.transform.position = this.dogPosition.position;
		this.Dog.transform.rotation = this.dogPosition.rotation;
		this.BombREMOTEInDog.SetActive(false);
		this.DiffuseButton.SetActive(true);
		this.JoyStickAndTouchEnableDisable(false);
		this.GameUIController.SetActive(false);
		base.Invoke("HintAboutDeactivation", 2f);
		
	}
	
	
	//to activate the hint text once the sargent comes near to the criminal
	private void HintAboutDeactivation()
	{
		this.DeactivationText.SetActive(true);
	}
	
	
	//stop the camera disabling the sargent camera to stop the red button and UI
	private void DiffuseButtonDisabling()
	{
		this.JoyStickAndTouchEnableDisable(true);
		this.FinishingCamera.SetActive(false);
		this.EndingCamera.SetActive(true);
		Debug.Log ("vlue of counter is.........................  "+gamecontroller_script.counter);
		// Increments only while the counter is 3 or less, then schedules MoveToCriminal 5 s later.
		// A counter of 2 becomes 3 and the next criminal follows. A counter of 3 becomes 4, so
		// MoveToCriminal only clears the camera and the old criminal. A counter of 4 or more
		// schedules nothing and leaves EndingCamera on.
		if (gamecontroller_script.counter<=3){
		gamecontroller_script.counter++;
		base.Invoke("MoveToCriminal",5f);
		
		}
	}
	
	
	//moving to the next criminal, enabling the UI and pointing to the next criminal
	private void MoveToCriminal()
	{
		Debug.Log (" valuse of counter inside the increment is................. "+ gamecontroller_script.counter);
		this.EndingCamera.SetActive(false);
		
		//destroy the past criminal
		UnityEngine.Object.Destroy(this.justin);
		
		
		// Tests the counter after the increment, so this passes only when it was 2 or less before
		// DiffuseButtonDisabling.
		if (gamecontroller_script.counter<=3){
		
		

		this.GameUIController.SetActive(true);
		// The arrow is reset before Next_Criminal_Function and next_criminal_animation run, and
		// the deactivation hint is shown again 2 s later.
		Arrow_script.reset_arrow();
		gamecontroller_script.Next_Criminal_Function();
		animation_obj.next_criminal_animation();
		base.Invoke("HintAboutDeactivation",2f);
		
		}
		
	}
	
	
	

	private void GameCompletee(){
	gamecontroller_script.GameComplete();
	}
	
	
	//catching the dog by the remote sargent
	public void RemoteCatchesDog()
	{
		
		this.BombREMOTE.SetActive(false);
		this.BombREMOTEInDog.SetActive(true);
	}
	
	
	private IEnumerator SetDestination(UnityEngine.Object target)
	{
		// Needs a NavMeshAgent and an SWS navMove on this object, and a GameObject as target,
		// since otherwise the cast throws InvalidCastException. The navMove speed is 4 while
		// travelling.
		NavMeshAgent agent = base.GetComponent<NavMeshAgent>();
		SWS.navMove myMove = base.GetComponent<SWS.navMove>();
		GameObject tar = (GameObject)target;
		myMove.Pause(false);
		myMove.ChangeSpeed(4f);
		agent.SetDestination(tar.transform.position);
		// Waits frame by frame until the agent has finished computing the path, since
		// remainingDistance is not reliable before then.
		while (agent.pathPending)
		{
			yield return null;
		}
		float remain = agent.remainingDistance;
		// Keeps waiting while the distance is infinite, still beyond the stopping distance, or the
		// path is incomplete. For example, remaining 2.5 with a stopping distance of 0.5 leaves
		// 2.0 above epsilon, so it waits another frame.
		while (float.IsPositiveInfinity(remain) || (remain - agent.stoppingDistance > float.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete))
		{
			remain = agent.remainingDistance;
			yield return null;
		}
		// After arriving, it holds for 4 s and then resumes the navMove at the slower speed of
		// 1.5.
		yield return new WaitForSeconds(4f);
		myMove.ChangeSpeed(1.5f);
		myMove.Resume();
	}
	
	
	private IEnumerator ActivateForTime(UnityEngine.Object target)
	{
		// Shows the target for 6 s and then hides it; the target must be a GameObject for the cast
		// to succeed.
		GameObject tar = (GameObject)target;
		tar.SetActive(true);
		yield return new WaitForSeconds(6f);
		tar.SetActive(false);
	}
	 
}
