using UnityEngine;
using SWS;

public class PathInputDemo : MonoBehaviour
{
	//example script taking user keyboard input to update object position along a path
	public float progress;
	
	//gets the referenced components on start
	private minimalMove move;
	private Animator animator;
	
	//speed multiplier
	public float speedMultiplier = 10f;
	
	
	void Start ()
	{
		//get comps
		animator = GetComponent<Animator>();

		// Starting then pausing builds move.tween for GetPointOnPath while progress alone sets the
		// position.
		move = GetComponent<minimalMove>();
		
		//start the movement
		move.StartMove ();
		
		//pause it
		move.Pause ();
		
		//normalized value - start at path start
		progress = 0;
	}
	
	void Update ()
	{
		//speed multiplier to normalize value range (path length can be huge)
		float speed = speedMultiplier / 100;
		
		//normalized value decreased or increased by user - and finally clamped between 1f and 0f
		if (Input.GetKey ("right")) {
			progress += Time.deltaTime * speed;
			progress = Mathf.Clamp01(progress);
			
			transform.position = move.tween.GetPointOnPath(progress);
			
			if (move.orientToPath == minimalMove.OrientToPathType.to3D)
			{
				// A look-ahead of at least 0.01 keeps the look target off the current point.
				float diff = (move.lookAhead > 0.01f) ? move.lookAhead : 0.01f;	
			
				transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + diff)));
			}
		}
		
		if (Input.GetKey ("left")) {
			progress -= Time.deltaTime * speed;
			progress = Mathf.Clamp01(progress);
			
			transform.position = move.tween.GetPointOnPath(progress);
			
			if (move.orientToPath == minimalMove.OrientToPathType.to3D)
			{
				float diff = (move.lookAhead > 0.01f) ? move.lookAhead : 0.01f;	
				// Negated so the object faces back along the path when moving left.
				diff = -diff;
				
				transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + diff)));
			}
		}
		if (Input.GetKey ("right") || Input.GetKey ("left"))
		{
			// At either end the clamp stops movement, so the animation idles.
			if(progress!=0 && progress!=1)
			{
				animator.SetFloat("Speed", move.speed);  
			}
			else
			{
				animator.SetFloat("Speed", 0);  
			}
		}
		else
			animator.SetFloat("Speed", 0); 
	}
}
