/*
 * Plays a timed chain of firework sounds on a coroutine and is reached through a static instance
 * set in Awake. PlayFireWorkSound starts PlaySound, which counts num down as each stage plays and
 * uses it to decide whether the later stages run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Data;

/// <summary>
/// 烟花声效控制器。
/// </summary>
public class FireWorkSoundConductor : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs on a component; if several components exist, the last one to run Awake
    /// wins.
    /// </summary>
    private static FireWorkSoundConductor _i;

    public FireWorkSoundConductor()
    {
    }

    public static FireWorkSoundConductor i
    {
        get
        {
            return _i;
        }
    }

    void Awake()
    {
        _i = this;
    }
	
    public void PlayFireWorkSound(int num)
    {
        StartCoroutine(PlaySound(num));
    }

    /// <summary>
    /// Worked cases: num 2 gives a rise at 1 s and an explosion at 1.8 s, then num is 0 and the
    /// chain stops. num 3 gives a rise and an explosion, leaving num at 1, which is below 2, so the
    /// scatter is skipped and the sub-explosion plays at 3.3 s. num 4 gives a rise, an explosion, a
    /// scatter at 1.9 s and a sub-explosion at 3.4 s.
    /// </summary>
    private IEnumerator PlaySound(int num)
    {
	    yield return new WaitForSeconds(1f);
	    AudioFactory.i.PlaySound("Audio/Sound/Fireworks_Rise", false);
	    num--;

	    yield return new WaitForSeconds(0.8f);
        AudioFactory.i.PlaySound("Audio/Sound/Fireworks_explore", false);
        num--;

        if (num >= 2)
        {
            yield return new WaitForSeconds(0.1f);
            AudioFactory.i.PlaySound("Audio/Sound/Fireworks_fensan", false);
            num--;
        }

        if (num > 0)
        {
            yield return new WaitForSeconds(1.5f);
            Debug.LogError("PlaySound FIREWORK_SUB_EXPLORE !");
            AudioFactory.i.PlaySound("Audio/Sound/Fireworks_subExplore", false);
        }
    }

}
