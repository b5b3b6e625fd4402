/*
 * Hands each click on this object to GameOverButtons with its GameObject.
 */
using UnityEngine;

public class GameOverButtonClick :  MonoBehaviour
{
	private void OnClick ()
	{
		GameOverButtons.instance.OnButton(this.gameObject);
	}
}
