/*
 * Runs a scripted criminal sequence as a chain of timed steps. Start hides the bomb, camera and
 * hint objects and shows the first hint. initialAnim then stops the spline walker to play an
 * animation, and CriminalActivityDone resumes it. CriminalGoingFast speeds it up and hands control
 * to the player. DogAttacked starts the ending chain: DiffuseButtonDisabling, then MoveToCriminal,
 * which uses the counter on gamecontroller_script to decide whether another round starts. Most
 * steps are scheduled with Invoke by method name, so renaming a method silently breaks its string.
 * isBombPlaced is shared by several steps as a guard.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public class JustinMessageReceiver : MonoBehaviour
{
	public ArrowHandler Arrow_script;
	public Animator animator;
	public GameObject Bomb;
	public GameObject BombImage;
	public GameObject BombREMOTE;
	public GameObject BombREMOTEInDog;
	public GameObject BombREMOTEInSargent;
	public bool isBombPlaced;
	public bool isGoingFast;
	public bool gogogo;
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
	public float CriminalSpeed = 8.0f;
	public float levelTime = 300f; 
	public Timer GameTimer;
	public Light Bomblight;
	public GameObject criminal_cam;
	public GameObject criminal_door;
	public GameObject justin; 

	public GameController gamecontroller_script;
	public AnimationController animation_obj;
	public SoundController SoundMaster;
	
	private void Start ()
	{
		// The countdown starts from levelTime, which is 300 seconds unless changed in the
		// inspector.
		GameTimer.seconds = levelTime; 
		animator = GetComponentInChildren<Animator>();

		
		if(BombImage) BombImage.SetActive( false);
		if(BombREMOTE) BombREMOTE.SetActive(false);
		if (Bomb) Bomb.SetActive(false);
		if (BlackOut) BlackOut.SetActive(false);
		if(BombREMOTEInDog)BombREMOTEInDog.SetActive(false);
		if(HelpText1)HelpText1.SetActive(true);
		if(HelpText2)HelpText2.SetActive(false);
		if(HelpText3)HelpText3.SetActive(false);
		if(DeactivationText)DeactivationText.SetActive(false);
		if(FinishingCamera) FinishingCamera.SetActive(false);
		if(EndingCamera) EndingCamera.SetActive(false);
		if(gobackText) gobackText.SetActive(false);
		if(SargentFinishingCamera) SargentFinishingCamera.SetActive(false);
		if(DiffuseButton) DiffuseButton.SetActive(false);
		if(GameUIController)GameUIController.SetActive(false); 
		if(criminal_cam) criminal_cam.SetActive(false);
		if(criminal_door) criminal_door.SetActive(true); 
		// This replaces any inspector value. If no object is tagged MainCamera, the lookup returns
		// null and the GetComponent call throws.
		SoundMaster = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SoundController>();

		// The tiny delay defers the joystick disable to a later frame, after Start has finished.
		Invoke("initDefaultValues",0.001f);
	}
	void  initDefaultValues (){
		JoyStickAndTouchEnableDisable(false);
	}
	
	void  JoystickControl ( bool stop  ){
		
	}
	
	void  JoyStickAndTouchEnableDisable ( bool active  ){
		
		// Unlike the checks in Start, there is no null check here, so JoyStickController must be
		// assigned.
		JoyStickController.SetActive(active);	
	}
	
	void  PrintText ( string text  ){
		
	
		
		print( text );
	}
	void  cam_true ( GameObject obj  ){	
		// While the bomb is marked placed, a call only clears the flag and does not show the
		// camera.
		if(!isBombPlaced){
			criminal_cam.SetActive(true);
		}
		else{
			isBombPlaced = false;
		}
	}
	void  initialAnim ( GameObject Obj  ){
		// The guard lets the sequence start only once. A second call while the flag is set clears
		// it instead. The door hides at 3 s and the activity ends at 5 s.
		if(!isBombPlaced)
		{
			Debug.Log("Name "  + Obj.name);
			animator.SetBool("CriminalActivity",true);
			SWS.splineMove motion = GetComponent<SWS.splineMove> ();			
			motion.Pause();
			HelpText2.SetActive(true);
			Invoke("Bar_Out",3.0f);
			Invoke("CriminalActivityDone",5.0f); 
			isBombPlaced=true;
		
		}
		else
		{
			isBombPlaced = false;
		}
	}
	void Bar_Out()
	{
		    criminal_door.SetActive(false);
			// Sets the flag again in case a cam_true or initialAnim call cleared it during the 3 s
			// wait.
			isBombPlaced=true;
	}
	void  BombPlaced (){
		isBombPlaced = true;
			if (Bomb)Bomb.SetActive(true);
			if ( BombREMOTE) BombREMOTE.SetActive(true);
			if(BombImage)BombImage.SetActive( true);
	}
	void  CriminalActivityDone (){
		isBombPlaced = true;
		SWS.splineMove motion = GetComponent<SWS.splineMove> ();
		animator.SetBool("CriminalActivity",false);
		motion.Resume();
		isGoingFast = true;
		// Counting from this call, the camera turns off at 1 s, HelpText3 appears at 1.5 s and the
		// speed-up happens at 3 s.
		Invoke("cam_off",1f);
		HelpText2.SetActive(true);
		Invoke("CriminalGoingFast", 3f);
		Invoke("Alert", 1.5f);
		
	}
	
	void cam_off() {
		criminal_cam.SetActive(false);
		
	}
	
	void Alert() {
		HelpText3.SetActive(true);
		
	}
	
	
	void  CriminalGoingFast (){
		SWS.splineMove motion = GetComponent<SWS.splineMove> ();
		// The walker speed becomes CriminalSpeed, 8 by default, and only now do the joystick and
		// game UI turn on.
		motion.ChangeSpeed( CriminalSpeed );
		gogogo = true;
		isGoingFast = false;
		JoyStickAndTouchEnableDisable(true);
		GameUIController.SetActive(true);
		// gogogo stays true for 2 s, until StoryEnd clears it.
		Invoke("StoryEnd", 2f); 
	}
	void  StoryEnd (){
		gogogo = false;
	}
	void RotateSprite ( float newRot  ){
		Vector3 eulerRotation = transform.eulerAngles;
		
		// Only the y angle is replaced, so x and z tilt are kept.
		eulerRotation.y = newRot;
		transform.eulerAngles = eulerRotation;
	}
	void  OnCollisionEnter ( Collision collision  ){
		
	}
	void GobackToSargentText (){
		gobackText.SetActive(true);
	}
	
	public void  DogAttacked (){
		
		Invoke("DogAttackedDone",0.3f); 		
	}
	
	void  DogAttackedDone (){
		Debug.Log(gameObject.name + " IN the attachekd FUNCTION.....................");
		
		animator.SetBool("DogCatchCriminal",true);

		SWS.splineMove motion = GetComponent<SWS.splineMove> ();
		motion.Pause();
		GameUIController.SetActive(false);
		FinishingCamera.SetActive(true);
			
		// The go-back text appears at 7 s, and the camera swap plus the round check come at 9 s.
		Invoke("DiffuseButtonDisabling",9f);
		Invoke("GobackToSargentText",7.0f);
		
	}
	
	void  Update (){
		
	}
	
	void WaittoPressRedButton()
	{
		BlackOut.SetActive(true);
		Invoke("WaittoPressRedButtonActive",2.0f);
	}
	void WaittoPressRedButtonActive()
	{
		SargentFinishingCamera.SetActive(true);
		Dog.transform.position = dogPosition.position;
		Dog.transform.rotation = dogPosition.rotation;
		BombREMOTEInDog.SetActive(false);
		DiffuseButton.SetActive(true);
		JoyStickAndTouchEnableDisable(false);
		GameUIController.SetActive(false);
		
		Invoke("HintAboutDeactivation", 2.0f); 
	}
	
	void HintAboutDeactivation()
	{
		DeactivationText.SetActive(true);

	}
	void  DiffuseButtonDisabling (){
		JoyStickAndTouchEnableDisable(true);
		FinishingCamera.SetActive(false);
		EndingCamera.SetActive(true);
		
		print("vlue of counter is.........................  " + gamecontroller_script.counter);

		// Each counter value from 0 to 3 increments it and schedules the next round. For example,
		// 3 becomes 4, and MoveToCriminal then sees 4, so it only hides the camera and destroys
		// justin.
		if(gamecontroller_script.counter <= 3)
		{
			gamecontroller_script.counter += 1;
			Invoke("MoveToCriminal",4.0f);
		}
		
	}
	
	void  MoveToCriminal (){
		print(" valuse of counter inside the increment is................. "  + gamecontroller_script.counter);
		EndingCamera.SetActive(false);
		// This runs on every call, whether or not another round follows.
		Destroy(justin);
		if(gamecontroller_script.counter<=3)
		{
			GameUIController.SetActive(true); 
			Arrow_script.reset_arrow();
			gamecontroller_script.Next_Criminal_Function();
			animation_obj.next_criminal_animation(); 
			Invoke("HintAboutDeactivation", 2.0f);
		}
		
	}
	void GameCompletee()
	{
		gamecontroller_script.GameComplete();
	}
	
	
	public void  RemoteCatchesDog (){
		BombREMOTE.SetActive(false);
		BombREMOTEInDog.SetActive(true);
	}
	
	/// <summary>
	/// Moves the agent to the target at speed 4, then after a 4 s pause resumes navMove at 1.5.
	/// target must be a GameObject, or the cast throws.
	/// </summary>
	IEnumerator  SetDestination ( Object target  ){ 
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();

		SWS.navMove myMove = GetComponent<SWS.navMove> ();
	 
		GameObject tar = (GameObject) target;
		myMove.Pause(false);
		myMove.ChangeSpeed(4.0f );
		agent.SetDestination (tar.transform.position);
		while (agent.pathPending) yield return null;
		float remain = agent.remainingDistance;
		// Infinity means no distance is known yet. The loop ends only when the agent is within
		// stoppingDistance and the path is complete.
		while (remain == Mathf.Infinity || (remain - agent.stoppingDistance > Mathf.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete)){
			remain = agent.remainingDistance;
			yield return null;
		}
		yield return new WaitForSeconds(4.0f ); 
			myMove.ChangeSpeed(1.5f ); 
			myMove.Resume();
			
	}
	
	IEnumerator ActivateForTime(Object target)
	{
		GameObject  tar = (GameObject) target;
		tar.SetActive(true);
		// The target stays active for 6 seconds, then is hidden.
		yield return new WaitForSeconds(6); 

		tar.SetActive(false); 
		
		
	}
}
