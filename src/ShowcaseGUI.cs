/*
 * Keeps one GUI object alive across scene loads. It draws back and forward buttons that step
 * through 8 scenes with wrap-around, and on each load re-enables every child of the object named
 * Floor_Tile.
 */
using UnityEngine;

public class ShowcaseGUI : MonoBehaviour
{
	private static ShowcaseGUI instance;

	private int levels = 8;
	
	private void Start()
	{
		// Any later copy, such as one from a reloaded scene, destroys itself so that only the
		// first instance stays.
		if(instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Called by hand so the starting scene gets the same floor setup as later loads.
		OnLevelWasLoaded(0);

	}
	
	void OnLevelWasLoaded(int level)
	{
	
		GameObject floorObject = GameObject.Find ("Floor_Tile");
		if (floorObject) {
			foreach (Transform child in floorObject.transform) {
				child.gameObject.SetActive(true);
			}

		}


	}
	
	void OnGUI()
	{
		//gui
		int width = Screen.width;
		int buttonWidth = 30;
		int buttonHeight = 40;
		
		Rect rectButtonLeft = new Rect(width - buttonWidth*2 -70, 10, buttonWidth, buttonHeight);
		
		//scene back
		if(Application.loadedLevel > 0 && GUI.Button(rectButtonLeft, "<"))
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}
		else if(GUI.Button(rectButtonLeft, "<"))
		{
			// Going back from scene 0 wraps to the last index, 7.
			Application.LoadLevel(levels-1);
		}
		
		//scene number box
		GUI.Box(new Rect(width - buttonWidth- 70, 10, buttonWidth*2, buttonHeight), "Scene:\n" + (Application.loadedLevel+1) + " / " + levels);
		
		//scene forward
		Rect rectButtonForw = new Rect(width - buttonWidth- 10, 10, buttonWidth, buttonHeight);
		if(Application.loadedLevel < levels-1 && GUI.Button(rectButtonForw, ">"))
		{
			Application.LoadLevel(Application.loadedLevel+1);
		}
		else if(GUI.Button(rectButtonForw, ">"))
		{
			// Going forward from index 7 wraps to scene 0.
			Application.LoadLevel(0);
		}

	}


}
