using UnityEngine;

public class LevelUpLayer : MonoBehaviour
{
	public static LevelUpLayer instance;

	// The stars of the result shown.
	public int _StarNum;

	void Awake ()
	{
		instance = this;
	}
}
