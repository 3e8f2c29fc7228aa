using UnityEngine;

/// <summary>
/// A criminal of another level; AnimationController reads its escape state.
/// </summary>
public class Leve7 : MonoBehaviour
{
	public bool isGoingFast;
	public bool gogogo;
}
