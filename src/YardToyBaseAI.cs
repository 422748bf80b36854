/*
 * Plays one pet on one yard toy. StartPlay stops eating and drinking and runs the pet to the toy's
 * jump point. The pet is then turned around and jumped to the toy's height with iTween.
 * CallToSwingComplelte drops the pet back to ground level at the jump point, and EndAI stops the
 * yard play and clears both references. The iTween completions OnJumpComplete and OnFallComplete
 * are sent to the toy's game object.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 后院玩具自动AI
/// </summary>
public class YardToyBaseAI
{

    //默认的旋转时间
    protected const float DEFAULT_RORATE_TIME = 0.2f;


    private PaintItemSrc tarPaint;              //目标画的那个玩具

    private NNPetAI tarPetAI;           //目标Pet的ai


    //开始游戏
    public void StartPlay(NNPetAI petAI,PaintItemSrc paint)
    {
        // Null arguments leave any earlier pet and toy in place.
        if (petAI == null || paint == null)
        {
            return;
        }

        tarPetAI = petAI;
        tarPaint = paint;

        //暂时设置其AI
        tarPetAI.EndEat();
        tarPetAI.EndDrink();
        tarPetAI.StartPlayInYard(paint);    //为跳的方法特殊设置
        //移动到指定的位置
        Vector3 jumpPoint = GetJumpPoint();
        NNPetAIUtils.RunToTargetPosition(tarPetAI, jumpPoint, CallBackRunToTarget);
    }

    //获取跳跃点
    private Vector3 GetJumpPoint()
    {
        Vector3 jumpPoint = tarPaint.transform.localPosition;
        float z = 0;


        float rotaionY = 0;
        //旋转朝向
        BoxCollider box1 = tarPaint.GetComponent<BoxCollider>();
        if (box1 != null)
        {
            // Distance from the toy's origin to the front face of its collider along local z;
            // size.z 4 and center.z 1 give 3, and without a BoxCollider it stays 0.
            z = box1.size.z / 2 + box1.center.z;
        }

        rotaionY = tarPaint.transform.localEulerAngles.y;


        Vector3 vec3 = new Vector3(0, 0, z);
        // The offset is turned by the toy's y rotation: at 90 degrees (0,0,3) becomes about
        // (3,0,0), which is then added to the toy's local position.
        vec3 = Quaternion.AngleAxis(rotaionY, Vector3.up) * vec3;

        //这样的方式就是当它是旋转的情况下，就可以直接改成让其算出来的结果。
        jumpPoint = tarPaint.transform.localPosition + vec3;

        return jumpPoint;
    }

    //跑到了目标位置触发，这个时候需要旋转一下
    private void CallBackRunToTarget(object param)
    {
        CallBackStartAI();
    }


    //开始运行AI
    void CallBackStartAI()
    {
        NAIUtils.SetState(tarPetAI, "humer", "zl_idle");

        Vector3 beforeVec3 = tarPetAI.transform.localRotation.eulerAngles;
        Vector3 canVec3 = tarPaint.transform.eulerAngles;

        // The pet's target heading is the toy's heading plus a half turn. Both angles are then
        // shifted by whole turns into the range above 360 up to 720 before the tween; for example,
        // toy 90 becomes 630 and pet 30 becomes 390.
        canVec3.y = canVec3.y + 180;

        while (canVec3.y >= 360)
        {
            canVec3.y -= 360;
        }

        while (canVec3.y <= 360)
        {
            canVec3.y += 360;
        }

        while (beforeVec3.y >= 360)
        {
            beforeVec3.y -= 360;
        }

        while (beforeVec3.y <= 360)
        {
            beforeVec3.y += 360;
        }

        // JumpToTrapeze runs when the 0.2 second rotation finishes.
        YXTweenTool.SetTweenRotation(tarPetAI.gameObject, 0, DEFAULT_RORATE_TIME, beforeVec3, canVec3, UITweener.Method.EaseInOut, JumpToTrapeze);
    }

    //跳到跳板上方
    private void JumpToTrapeze()
    {
        Hashtable hash = new Hashtable();

        Vector3 jumpPos = tarPaint.transform.localPosition;
        // The jump lands at the toy's local position raised by its paint height; the move and the
        // jump animation start together.
        jumpPos.y += tarPaint.data.std.paintHeight;
        hash.Add("position", jumpPos);
        hash.Add("orienttopath", true);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.easeInCubic);
        hash.Add("oncomplete", "OnJumpComplete");
        hash.Add("oncompletetarget", tarPaint.gameObject);
        hash.Add("oncompleteparams", 1);

        iTween.MoveTo(tarPetAI.gameObject, hash);
        NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f, null, null, true);
    }

    //摆荡完成了，可以开始下坠了
    public void CallToSwingComplelte()
    {
        // Does nothing once EndAI has cleared the references.
        if (tarPaint == null || tarPetAI == null)
        {
            return;
        }


        Vector3 jumpPoint = GetJumpPoint();

        Hashtable hash = new Hashtable();

        //飞到这个地方之后直接加0就行
        jumpPoint.y = 0;
        // The fall goes to the jump point at y 0, and the tween is named after the pet key.
        hash.Add("name", tarPetAI.PetKey);
        hash.Add("position", jumpPoint);
        hash.Add("orienttopath", true);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.easeInCubic);
        hash.Add("oncomplete", "OnFallComplete");
        hash.Add("oncompletetarget", tarPaint.gameObject);
        hash.Add("oncompleteparams", 1);
        iTween.MoveTo(tarPetAI.gameObject, hash);

        NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f, null, null, true);
    }

    public void EndAI()
    {
        if (tarPetAI == null)
        {
            return;
        }
        tarPetAI.StopPlayInYard();
        // Clearing both fields afterwards makes any later CallToSwingComplelte or EndAI call do
        // nothing.
        PetAICtrl.i.GoToScreenSome(tarPetAI, false);
        tarPaint = null;
        tarPetAI = null;
    }
}
