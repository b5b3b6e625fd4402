/*
 * Hands each click on this object to PauseButtons with its GameObject.
 */
using UnityEngine;

public class PauseButtonClick : MonoBehaviour
{
	private void OnClick ()
	{
		PauseButtons.instance.OnButton(this.gameObject);
	}
}
