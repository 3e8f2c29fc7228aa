using UnityEngine;

/// <summary>
/// Keeps the level's criminals in order. The criminals' scripts raise counter after each catch, and
/// Next_Criminal_Function then switches on the criminal it names.
/// </summary>
public class GameController : MonoBehaviour
{
	public int counter;
	public GameObject[] criminals;
	public GameObject GameCompleteUI;

	public void Next_Criminal_Function()
	{
		criminals[counter].SetActive(true);
	}

	public void GameComplete()
	{
		GameCompleteUI.SetActive(true);
	}
}
