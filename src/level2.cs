/*
 * Runs one level's scripted sequence by switching scene objects, cameras and UI on and off through
 * chains of delayed Invoke calls. Start hides most referenced objects, sets the timer and
 * schedules the opening steps, and each step schedules later ones by method name. The isBombPlaced
 * flag is shared and rewritten by several steps. The public DogAttacked starts the capture path:
 * it pauses the spline mover, swaps cameras, then uses the game controller's counter to decide
 * whether the next criminal follows.
 */
using UnityEngine;
using System.Collections;


	public class level2 : MonoBehaviour {
	public ArrowHandler Arrow_script;
    private Animator animator;
    public GameObject Bomb;
    public GameObject BombImage;
	public GameObject BombREMOTE;
	public GameObject BombREMOTEInDog;
	public GameObject BombREMOTEInSargent;
	
    /// <summary>
    /// Set to true by Bar_Out, BombPlaced and CriminalActivityDone; cam_true and initialAnim flip
    /// it back to false when it is already true.
    /// </summary>
    public bool isBombPlaced = false;
    public bool isGoingFast = false;
    public bool gogogo = false;
    public bool EndingScene = false;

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
    public bool isDogCatchCriminal = false;
	public GameObject JoyStickController;
	public GameObject GameUIController;
	public Transform dogPosition;
    public GameObject BlackOut;
	public Timer GameTimer;
    public Light Bomblight;

    /// <summary>
    /// Applied to the spline mover in CriminalGoingFast when the chase starts.
    /// </summary>
    public float CriminalSpeed = 8.0f;


    /// <summary>
    /// Copied into the timer's seconds in Start, so changing it after Start has no effect on the
    /// timer.
    /// </summary>
    public float levelTime = 300f;


    public GameObject criminal_cam;
    public GameObject criminal_door;

    public GameObject justin;
    public GameController  gamecontroller_script;
    public AnimationController animation_obj;

    public SoundController SoundMaster ;
    void Start () {

		// With the default levelTime, the timer starts at 300.
		GameTimer.seconds = levelTime;

        animator = GetComponentInChildren<Animator>();

        // Every reference checked here is optional, and only present objects are hidden. Later
        // steps such as CriminalActivityDone and WaittoPressRedButtonActive use several of these
        // objects without checks.
        if (BombImage)
        {
            BombImage.SetActive(false);
        }
		if (BombREMOTE)
		{
			BombREMOTE.SetActive(false);
		}
        if (Bomb)
        {
            Bomb.SetActive(false);

        }
		if (BlackOut)
		{
			BlackOut.SetActive(false);
		}

		if (BombREMOTEInDog)
		{
			BombREMOTEInDog.SetActive(false);
		}

        if (HelpText2)
        {
            HelpText2.SetActive(false);
        }

        if (HelpText3)
        {
            HelpText3.SetActive(false);
        }

        if (DeactivationText)
        {
            DeactivationText.SetActive(false);
        }

        if (FinishingCamera)
        {
            FinishingCamera.SetActive(false);
        }
		if (EndingCamera)
		{
			EndingCamera.SetActive(false);
		}
        if (gobackText)
        {
            gobackText.SetActive(false);
        }

		if (SargentFinishingCamera)
		{
			SargentFinishingCamera.SetActive(false);
		}
         if (DiffuseButton)
        {
            DiffuseButton.SetActive(false);
        }

		if (GameUIController)
		{
			GameUIController.SetActive(false);
		}

		if (criminal_cam)
		{
			criminal_cam.SetActive(false);
		}

		if (criminal_door)
		{
			criminal_door.SetActive(true);
		}
        // Replaces any inspector value, so an object tagged MainCamera with a SoundController must
        // exist when Start runs.
        SoundMaster= GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SoundController>() ;


                 
        // Invoke finds methods by their string name, so renaming any scheduled method silently
        // breaks the chain. Timeline: joystick off at 0.001 s, door hidden at 0.3 s, sequence
        // starts at 1 s.
        Invoke("initDefaultValues", 0.001f);
        Invoke("Bar_Out",0.3f);

        // Trace from this call at 1 s: cam_off at 2 s, CriminalGoingFast at 4 s, then Alert and
        // StoryEnd both at 6 s.
        Invoke("CriminalActivityDone", 1f);

    }

	private void initDefaultValues(){
		JoyStickAndTouchEnableDisable(false);
		
	}
	private void JoystickControl( bool stop)
	{

	}

	private void JoyStickAndTouchEnableDisable(bool active)
	{
		JoyStickController.SetActive(active);
	}
    private void PrintText(string text)
    {
        Debug.Log(text);
    }

    /// <summary>
    /// Shows the criminal camera only while the flag is false. Otherwise it clears the flag, so
    /// repeated calls alternate.
    /// </summary>
    private void cam_true(GameObject obj)
    {
     
        if (!isBombPlaced)
        {

           criminal_cam.SetActive(true);
        }
        else
        {
            isBombPlaced = false;
        }
    }

    /// <summary>
    /// The first call (flag false) pauses the criminal on its spline and schedules the door and
    /// activity steps. A call with the flag already set only clears it, so the next call runs the
    /// full branch again.
    /// </summary>
    private void initialAnim(GameObject Obj)
    {

        if (!isBombPlaced)
        {
            Debug.Log("Name "+Obj.name);
            animator.SetBool("CriminalActivity", true);
            SWS.splineMove myMove;
            myMove = GetComponent<SWS.splineMove>();
            myMove.Pause();
            HelpText2.SetActive(true);
            Invoke("Bar_Out", 3f);
            Invoke("CriminalActivityDone", 5f);
            isBombPlaced = true;
        }
        else
        {
            isBombPlaced = false;
            
        }
   
    }

    private void Bar_Out()
    {
        criminal_door.SetActive(false);
        isBombPlaced = true;
    }
    private void BombPlaced() {
        isBombPlaced = true;
        if (Bomb)
        {
            Bomb.SetActive(true);
        }
        if (BombREMOTE)
        {
            BombREMOTE.SetActive(true);
        }
        if (BombImage)
        {
            BombImage.SetActive(true);
        }
    }

    /// <summary>
    /// isGoingFast stays true until CriminalGoingFast clears it 3 s later.
    /// </summary>
    private void CriminalActivityDone() {
        isBombPlaced = true;
        isGoingFast = true;
       
        Invoke("cam_off", 1f);
        HelpText2.SetActive(true);
        Invoke("CriminalGoingFast", 3f);
        Invoke("Alert", 5f);
    }


    private void cam_off()
    {
        criminal_cam.SetActive(false);
    }
    private void Alert()
    {
        
        HelpText2.SetActive(false);
        HelpText3.SetActive(true);
    }
    /// <summary>
    /// Speeds up the spline mover and hands control to the player by enabling joystick and game UI.
    /// gogogo stays true for 2 s, until StoryEnd.
    /// </summary>
    private void CriminalGoingFast()
    {
        SWS.splineMove myMove;
        myMove= GetComponent<SWS.splineMove>();
        myMove.ChangeSpeed(CriminalSpeed);
        gogogo = true;
        isGoingFast = false;
        JoyStickAndTouchEnableDisable(true);

		GameUIController.SetActive(true);
        Invoke("StoryEnd", 2f);
    }

    private void StoryEnd() {
        gogogo = false;
    }

    /// <summary>
    /// Replaces only the y Euler angle and keeps x and z.
    /// </summary>
    private void RotateSprite(float newRot)
    {
        Vector3 rot = this.transform.eulerAngles;
        rot.y = newRot;
        this.transform.eulerAngles = rot;
    }
    void OnCollisionEnter(Collision collision)
    {
       
    }
    private void GobackToSargentText(){

        gobackText.SetActive(true);

    }
    /// <summary>
    /// Public entry for the capture. It waits 0.3 s, then DogAttackedDone shows the go-back text at
    /// 7 s and runs DiffuseButtonDisabling at 9 s.
    /// </summary>
    public void DogAttacked()
    {
        
        Invoke("DogAttackedDone", 0.3f);

    }

    private void DogAttackedDone()
    {
        Debug.Log(this.gameObject.name+" IN the attachekd FUNCTION.....................");
        animator.SetBool("DogCatchCriminal", true);
        SWS.splineMove myMove;
        myMove= GetComponent<SWS.splineMove>();
        myMove.Pause();
		GameUIController.SetActive(false);
        FinishingCamera.SetActive(true);
        Invoke("DiffuseButtonDisabling",9f);
        Invoke("GobackToSargentText",7f);
    }

   

    void Update()
    {

    }

    /// <summary>
    /// Shows the blackout, and 2 s later moves the dog to dogPosition and shows the defuse button.
    /// The deactivation hint follows another 2 s after that.
    /// </summary>
    private void WaittoPressRedButton()
    {
        BlackOut.SetActive(true);

        Invoke("WaittoPressRedButtonActive", 2f);


    }
    private void WaittoPressRedButtonActive()
    {
		SargentFinishingCamera.SetActive(true);

		Dog.transform.position = dogPosition.position;
		Dog.transform.rotation = dogPosition.rotation;
		BombREMOTEInDog.SetActive(false);
		DiffuseButton.SetActive(true);
		JoyStickAndTouchEnableDisable(false);
		GameUIController.SetActive(false);
		Invoke("HintAboutDeactivation", 2f);


    }
    private void HintAboutDeactivation()
    {
        DeactivationText.SetActive(true);
    }
    /// <summary>
    /// Trace: with counter 2 it becomes 3, and MoveToCriminal runs 5 s later and starts the next
    /// criminal. With counter 4 it becomes 5, MoveToCriminal's own check fails, and it only hides
    /// the camera and destroys justin. With counter 5 nothing is scheduled.
    /// </summary>
    private void DiffuseButtonDisabling()
    {
        
        JoyStickAndTouchEnableDisable(true);
		FinishingCamera.SetActive(false);
		EndingCamera.SetActive(true);
        Debug.Log("vlue of counter is.........................  "+gamecontroller_script.counter);
        if(gamecontroller_script.counter<=4)
        {
            gamecontroller_script.counter++;
            Invoke("MoveToCriminal",5f);
        }

    }

    private void MoveToCriminal()
    {
        Debug.Log(" valuse of counter inside the increment is................. " + gamecontroller_script.counter);
       
        EndingCamera.SetActive(false);



        // Runs before the counter check, so justin is destroyed on both branches.
        Destroy(justin);

        if (gamecontroller_script.counter<=4)
        {
            GameUIController.SetActive(true);
            Arrow_script.reset_arrow();
            gamecontroller_script.Next_Criminal_Function();
            animation_obj.next_criminal_animation();
            Invoke("HintAboutDeactivation", 2f);
        }
    }

    private void GameCompletee()
    {
        gamecontroller_script.GameComplete();
    }
    /// <summary>
    /// Swaps which remote is shown: the one on the ground is hidden and the one held by the dog
    /// appears.
    /// </summary>
    public void RemoteCatchesDog(){
		BombREMOTE.SetActive(false);
		BombREMOTEInDog.SetActive(true);
    }
    /// <summary>
    /// The target must be a GameObject, or the cast throws. The coroutine waits for the path to be
    /// computed, polls until arrival, pauses 4 s, then resumes the mover at the slower speed 1.5.
    /// </summary>
    private IEnumerator SetDestination(Object target)
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        SWS.navMove myMove;
        myMove = GetComponent<SWS.navMove>();
        GameObject tar = (GameObject)target;

        myMove.Pause(false);
        myMove.ChangeSpeed(4f);
        agent.SetDestination(tar.transform.position);
        while (agent.pathPending)
        {
            yield return null;
        }

        float remain = agent.remainingDistance;
        // remainingDistance can be infinity while it is unknown. The loop keeps waiting until that
        // clears, the distance is within stoppingDistance and the path is complete.
        while (remain == float.PositiveInfinity || (remain - agent.stoppingDistance) > float.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete)
        {
            remain = agent.remainingDistance;
            yield return null;
        }
		yield return new WaitForSeconds(4f);
		myMove.ChangeSpeed(1.5f);
		myMove.Resume();
    }

    /// <summary>
    /// Shows the target for 6 s, then hides it again. The target must be a GameObject.
    /// </summary>
    private IEnumerator ActivateForTime(Object target)
    {
        GameObject tar = (GameObject)target;
        tar.SetActive(true);
        yield return new WaitForSeconds(6f);
        tar.SetActive(false);

    }


}
