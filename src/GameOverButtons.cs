/*
 * Acts on a button by its name: Retry reloads the current scene, Menu loads the "Level" scene, and
 * any other name does nothing.
 */
using UnityEngine;

public class GameOverButtons : MonoBehaviour
{
	public static GameOverButtons instance;

	void Awake ()
	{
		instance = this;
	}

	public void OnButton (GameObject button)
	{
		switch (button.name) {
		case "Retry":
			Application.LoadLevel (Application.loadedLevelName);
			break;
		case "Menu":
			Application.LoadLevel ("Level");
			break;
		}
	}
}
