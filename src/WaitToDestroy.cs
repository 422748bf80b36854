/*
 * Waits waitSecond seconds after Start, invokes callback with param if one is set, then destroys
 * its GameObject. If waitSecond is zero or less, nothing happens.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Tool;

public class WaitToDestroy : MonoBehaviour
{
	public float waitSecond;
	public SimpleCall callback;
	public object param;

	private void Start ()
	{
		if (waitSecond > 0f)
		{
			StartCoroutine(ToWait());
		}
	}

	IEnumerator ToWait ()
	{
		yield return new WaitForSeconds(waitSecond);
		if (callback != null)
		{
			callback.Invoke(param);
		}
		GameTool.Destroy(gameObject);
	}

	void Update ()
	{
	
	}
}
