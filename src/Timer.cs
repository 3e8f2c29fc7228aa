using UnityEngine;

/// <summary>
/// The level's time left; the criminal's Start seeds seconds with its levelTime.
/// </summary>
public class Timer : MonoBehaviour
{
	public float seconds;

	void Update()
	{
		seconds -= Time.deltaTime;
		if (seconds < 0)
			seconds = 0;
	}
}
