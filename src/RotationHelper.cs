/*
 * Spins the object around x endlessly, adding rotation degrees every duration seconds.
 */
using Holoville.HOTween;
using UnityEngine;

public class RotationHelper : MonoBehaviour
{
	public float duration;
	public int rotation;
	
	void Start()
	{
		HOTween.To(transform,  duration, new TweenParms().Prop("rotation", new Vector3(rotation,0,0)).Ease(EaseType.Linear).Loops(-1, LoopType.Incremental));
	}
}
