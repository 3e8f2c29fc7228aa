using UnityEngine;

/// <summary>
/// Points the arrow at the criminal being chased.
/// </summary>
public class ArrowHandler : MonoBehaviour
{
	public GameController gamecontroller_script;
	public GameObject target;

	void Update()
	{
		if (target)
			transform.LookAt(target.transform.position);
	}

	// Called once the counter has moved on, so it names the next criminal.
	public void reset_arrow()
	{
		target = gamecontroller_script.criminals[gamecontroller_script.counter];
	}
}
