using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 避免UI操作被打断
/// </summary>
public static class UILocker
{
	private const int DELAY_COUNT = 3;

	/// <summary>
	/// Keyed by locker id, so locking twice with the same id counts once, and one UnlockUI releases
	/// it.
	/// </summary>
	private static Dictionary<string, string> s_Lockers = new Dictionary<string, string>();

	/// <summary>
	/// 锁定UI，以防止UI操作被打断
	/// </summary>
	/// <param name="locker">锁定者标识</param>
	public static void LockUI(string locker)
	{
		s_Lockers[locker] = locker;
	}

	/// <summary>
	/// UI是否已经被锁
	/// </summary>
	/// <returns>true：已被锁 false：未被锁</returns>
	public static bool IsLocked()
	{
		// Locked while any locker id remains.
		return s_Lockers.Count != 0;
	}

	/// <summary>
	/// 同步解锁UI
	/// </summary>
	public static void UnlockUI(string locker)
	{
		// Unknown ids are ignored.
		s_Lockers.Remove(locker);
	}

	/// <summary>
	/// 解锁所有的锁
	/// </summary>
	private static bool sUnlocking = false;
	public static void UnlockAll()
	{
		if (sUnlocking == true) return;
		sUnlocking = true;

		s_Lockers.Clear();

		sUnlocking = false;
	}

	/// <summary>
	/// 延迟几帧
	/// </summary>
	/// <returns></returns>
	private static IEnumerator Delay(SimpleCall call)
	{
		int start_count = Time.frameCount;
		// Waits DELAY_COUNT frames, e.g. started at frame 10, the call runs at frame 13.
		while (Time.frameCount < start_count + DELAY_COUNT)
		{
			yield return 1;
		}
		if (call != null) call(null);
	}
}
