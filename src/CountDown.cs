/*
 * Takes Time.time when the component wakes and reports the whole seconds since then, truncated
 * toward zero.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
	public static CountDown instance;

	private float _startTime;

	void Awake ()
	{
		instance = this;
		_startTime = Time.time;
	}

	public int getUsedTime ()
	{
		return (int)(Time.time - _startTime);
	}
}
