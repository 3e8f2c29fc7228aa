using UnityEngine;

/// <summary>
/// Sits on the main camera, where the criminals' scripts look it up.
/// </summary>
public class SoundController : MonoBehaviour
{
}
