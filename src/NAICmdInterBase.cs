/*
 * Base for interaction commands that keeps a pet turned toward a target. After fDelay, at the end
 * of each frame the rotation eases toward the target's horizontal direction. This repeats while
 * the named behavior is still current.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAICmdInterBase : NAICmdBase
{
    public NAICmdInterBase()
    {
    }

    /// <summary>
    /// 设置渐变旋转
    /// </summary>
    /// <param name="fDelay">动画播放延时</param>
    /// <param name="tf">本体</param>
    /// <param name="target">目标宠物</param>
    public void SetTweenRotation(Transform tf, Transform target, float fDelay, string behavior)
    {
        pet.StartCoroutine(WaitSetTweenRotation(tf, target, fDelay, behavior));
    }

    public IEnumerator WaitSetTweenRotation(Transform tf, Transform target, float fDelay, string behavior)
    {
        yield return new WaitForSeconds(fDelay);
        pet.StartCoroutine(RealStartSetTweenRotation(tf, target, fDelay, behavior));
    }

    public IEnumerator RealStartSetTweenRotation(Transform tf, Transform target, float fDelay, string behavior)
    {
        yield return new WaitForEndOfFrame();
        Vector3 dir = target.position - tf.position;
        // Dropping the height difference makes LookRotation give a level facing.
        dir.y = 0f;
        // A slerp with t = 8 × deltaTime closes part of the gap each frame, about 13 percent at 60
        // fps.
        tf.rotation = Quaternion.Slerp(tf.rotation, Quaternion.LookRotation(dir), 8.0f * Time.deltaTime);
        // Keeps only the yaw so the pet never tilts.
        tf.eulerAngles = new Vector3(0f, tf.eulerAngles.y, 0f);
        if (pet.curPetAIParam.curPlayBehavior.name == behavior)
        {
            pet.StartCoroutine(RealStartSetTweenRotation(tf, target, fDelay, behavior));
        }
    }
}
