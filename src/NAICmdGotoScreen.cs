/*
 * Sends a pet to its own spot in a formation around the screen center. On yd_run, the spot comes
 * from GetScreenPos using the live pet count, an index and the center, and a coroutine re-aims at
 * it every half second. The index is os[1] of an object[] target, whose optional os[2] sets
 * bShowPaint; when target is null, pet.petsModIdx is used instead. preAITime is pushed 30 seconds
 * ahead after an action starts or ends, and the end of zl_papingmu returns the pet to ai/zl_ai.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class NAICmdGotoScreen : NAICmdBase
{
    public NAICmdGotoScreen()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        pet.preAITime = UnityEngine.Time.realtimeSinceStartup;
        switch (param.actionParam.name)
        {
            case "yd_run":
                int rand = CommonUtils.GetRandomInt(0, 100);
                if (target != null)
                {
                    object[] os = target as object[];

                    // A non-null target must be an object[] of length two or more holding an int
                    // at index 1.
                    int totalCnt = (int) os[1];
                    bool bShowPaint = false;
                    if (os.Length >= 3)
                    {
                        bShowPaint = (bool) os[2];
                    }

                    Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
                    int totalCnt2 = PetAICtrl.i.mPetList.Count;
                    Vector3 vec = PetAICtrl.i.GetScreenPos(totalCnt2, totalCnt, pos);
                    bool processFlag = false;
                    // If the pet is already within 10 units (100 squared), the current action name
                    // is saved in gotoScreenPreAction, the spot is shifted 8 to 12 units along x,
                    // and no re-aim coroutine starts.
                    if ((pet.transform.position - vec).sqrMagnitude < 100f)
                    {
                        pet.gotoScreenPreAction = pet.curPetAIParam.curPlayAction.name;
                        processFlag = true;
                        vec.x += CommonUtils.GetRandom(8.0f, 12.0f);
                    }
                    pet.GotoScreen(vec, bShowPaint);
                    if (!processFlag)
                    {
                        pet.StartCoroutine(ResetTarget(param, totalCnt2, totalCnt));
                    }
                }
                else
                {
                    Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
                    int totalCnt2 = PetAICtrl.i.mPetList.Count;
                    Vector3 vec = PetAICtrl.i.GetScreenPos(totalCnt2, pet.petsModIdx, pos);
                    bool processFlag = false;
                    if ((pet.transform.position - vec).sqrMagnitude < 100f)
                    {
                        pet.gotoScreenPreAction = pet.curPetAIParam.curPlayAction.name;
                        processFlag = true;
                        vec.x += CommonUtils.GetRandom(8.0f, 12.0f);
                    }

                    pet.GotoScreen(vec, false);
                    if (!processFlag)
                    {
                        pet.StartCoroutine(ResetTarget(param, totalCnt2, pet.petsModIdx));
                    }
                }

                break;
            case "zl_papingmu":

                break;
        }

        // Replaces the timestamp set on entry with one 30 seconds ahead.
        pet.preAITime = UnityEngine.Time.realtimeSinceStartup + 30f;
    }

    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);

        switch (param.actionParam.name)
        {
            case "zl_papingmu":
                NAIUtils.SetState(pet, "ai", "zl_ai");
                break;
        }
        pet.preAITime = UnityEngine.Time.realtimeSinceStartup + 30f;
    }

    /// <summary>
    /// Re-aims at the screen center every half second while this behavior is still current and
    /// named goto_screen.
    /// </summary>
    private IEnumerator ResetTarget(NAICallbackDelegateParam param)
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        if (param.behaviorParam == pet.curPetAIParam.curPlayBehavior && param.behaviorParam.name == "goto_screen")
        {
            UnityEngine.Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
            pet.SetTarget(pos);
            pet.StartCoroutine(ResetTarget(param));
        }
    }

    private IEnumerator ResetTarget(NAICallbackDelegateParam param, int totalCnt, int idx)
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // && binds tighter than ||, so a null param, behaviorParam or curPetAIParam also keeps the
        // loop going. Otherwise the same goto_screen behavior must still be current. The pet count
        // stays the one captured at the start.
        if (param == null || param.behaviorParam == null || pet.curPetAIParam == null ||
            param.behaviorParam == pet.curPetAIParam.curPlayBehavior && param.behaviorParam.name == "goto_screen")
        {
            UnityEngine.Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
            UnityEngine.Vector3 vec = PetAICtrl.i.GetScreenPos(totalCnt, idx, pos);
            pet.SetTarget(vec);
            pet.StartCoroutine(ResetTarget(param, totalCnt, idx));
        }
    }
}
