/*
 * Acts on a pause-menu button by its name. Pause stops time and Resume restarts it. Retry and Menu
 * set the time scale back to 1 before loading a scene, because Time.timeScale is static and would
 * otherwise carry the pause into that scene.
 */
using UnityEngine;

public class PauseButtons : MonoBehaviour
{
	public static PauseButtons instance;

	void Awake ()
	{
		instance = this;
	}

	public void OnButton (GameObject button)
	{
		switch (button.name) {
		case "Pause":
			Time.timeScale = 0;
			break;
		case "Resume":
			Time.timeScale = 1;
			break;
		case "Retry":
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevelName);
			break;
		case "Menu":
			Time.timeScale = 1;
			Application.LoadLevel ("Level");
			break;
		}
	}
}
