using UnityEngine;

/// <summary>
/// A criminal of another level; AnimationController reads its escape state.
/// </summary>
public class BusEscapeScript : MonoBehaviour
{
	public bool isGoingFast;
	public bool gogogo;
}
