/*
 * Reacts to touch input on a pet during bathing. OnTap plays an action chosen by body region, but
 * only while the pet's current action is STAND. Drag start and finger movement call
 * BatheUI.i.CallToBathe when the wash, water or brush tool is active, and finger movement also
 * drives the particle systems on the shared BatheUI.i object. Drag end stops bathing, switches
 * emissions off and, unless the pet is GiftDog, ends its Renli, Linqi and touch states. Every
 * BatheUI access sits inside a null check on BatheUI.i, so with no bathing UI open only the
 * pet-side calls run.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Common.Tool;
using System.Diagnostics;

public class BathPetEventHandler : PetEventHandler
{
    public BathPetEventHandler() : base()
    {

    }

    public override void OnTap(NNPetAI pet, PetLocEnum loc)
    {
        base.OnTap(pet, loc);

        // The base tap handling has already run above; this early return means a tap while the
        // parameters or current action are null, or while the pet is doing anything other than
        // STAND, triggers no extra action.
        if (pet.curPetAIParam == null || pet.curPetAIParam.curPlayAction == null || pet.curPetAIParam.curPlayAction.actionType != NEActionType.STAND)
        {
            return;
        }

        switch (loc)
        {
            case PetLocEnum.Head:
                // The integer Random.Range excludes its upper bound, so this yields 0 or 1 and
                // each of the two actions plays about half the time.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    NAIUtils.PlayAction(pet, "zl_shakehead");
                }
                else
                {
                    NAIUtils.PlayAction(pet, "zl_bark");//bark
                }
                break;
            // Leg and foot on the same side share one reaction; regions not listed in this switch
            // play nothing.
            case PetLocEnum.LegL:
            case PetLocEnum.FootL:
                NAIUtils.PlayAction(pet, "zl_shoutui_l");
                break;
            case PetLocEnum.LegR:
            case PetLocEnum.FootR:
                NAIUtils.PlayAction(pet, "zl_shoutui_r");
                break;
            case PetLocEnum.Body:
                NAIUtils.PlayAction(pet, "zl_bandun");
                break;
            case PetLocEnum.Hip:
                NAIUtils.PlayAction(pet, "zl_shakehip");
                break;
            case PetLocEnum.Tail:
                NAIUtils.PlayAction(pet, "zl_zhuiweiba");
                break;
        }

    }

    public override void OnDrag(NNPetAI pet, PetLocEnum loc, Vector3 v, DragGesture gesture)
    {
        if (BatheUI.i != null)
        {
        }
    }

    public override void OnDragStart(NNPetAI pet, PetLocEnum loc, GameObject obj, DragGesture gesture)
    {
        DebugTool.Log("drag start");
        if (BatheUI.i != null)
        {
            // Bathing is only triggered when one of the three tools is selected; with no tool
            // selected, dragging the pet does nothing here.
            if (BatheUI.i.isWash
                || BatheUI.i.isWater
                || BatheUI.i.isBrush)
            {
                BatheUI.i.CallToBathe();
            }
        }
    }

    public override void OnDragEnd(NNPetAI pet, PetLocEnum loc)
    {
        DebugTool.Log("drag end");

        if (BatheUI.i != null)
        {
            if (BatheUI.i.isWash
                || BatheUI.i.isWater
                || BatheUI.i.isBrush)
            {
                BatheUI.i.StopBathe();
            }

            // Sparks are switched off when the finger lifts so brushing sparks do not keep
            // emitting after the drag.
            if(BatheUI.i.particleSpark.enableEmission)
			{
                BatheUI.i.particleSpark.enableEmission = false;
            }

            // The wash particle is paused rather than stopped; OnFingerMove checks isPaused to
            // resume it on the next move.
            if (BatheUI.i.partcle.enableEmission
            && BatheUI.i.partcle.isPlaying
            && BatheUI.i.isWash)
            {
                BatheUI.i.partcle.Pause();
                BatheUI.i.partclePao.enableEmission = false;
            }
        }   //end if(BatheUI.i != null)

        // The bathing UI cleanup above still runs for a GiftDog; only the three End calls below
        // are skipped.
        if (pet.GiftDog) return;

        pet.EndRenli(null);
        pet.EndLinqi();
        pet.EndTouch();
    }
    /// <summary>
    /// 宠物触摸相关事件
    /// </summary>
    public override void OnFingerMove(NNPetAI pet, PetLocEnum loc, FingerMotionEvent e, Vector3 pos)
    {
        base.OnFingerMove(pet, loc, e, pos);
        //出来打印信息
        UnityEngine.Debug.LogError("OnFingerMove !");
        if (BatheUI.i != null)
        {
            {
                if (BatheUI.i.isWash
                || BatheUI.i.isWater
                || BatheUI.i.isBrush)
                {
                    BatheUI.i.CallToBathe();
                }

                if (BatheUI.i.isWash)
                {
                    // Resuming the paused particle while washing restores a full foam setup: 10
                    // particles per second, a 10 second lifetime and a cap of 200.
                    if (BatheUI.i.partcle.isPaused)
                    {
                        BatheUI.i.partcle.Play();
                        BatheUI.i.partcle.emissionRate = 10f;
                        BatheUI.i.partcle.particleSystem.startLifetime = 10f;
                        BatheUI.i.partcle.maxParticles = 200;
                    }
                    if (!BatheUI.i.partcle.enableEmission)
                    {
                        BatheUI.i.partcle.enableEmission = true;
                    }
                    BatheUI.i.partclePao.enableEmission = true;
                }

                // For water or brush the resumed particle gets an emission rate of 0 and a 0.05
                // second lifetime, so any existing particles die out almost at once.
                if (BatheUI.i.isWater || BatheUI.i.isBrush)
                {
                    if (BatheUI.i.partcle.isPaused)
                    {
                        BatheUI.i.partcle.Play();
                        BatheUI.i.partcle.emissionRate = 0f;
                        BatheUI.i.partcle.particleSystem.startLifetime = 0.05f;
                    }

                    // Each move event with water or brush lowers the cap by one; starting from the
                    // wash value of 200, two hundred move events bring it to 0, after which this
                    // guard stops further decrements. The clamp keeps the result within 0 to 200.
                    if (BatheUI.i.partcle.maxParticles > 0)
                    {
                        BatheUI.i.partcle.maxParticles -= 1;
                        BatheUI.i.partcle.maxParticles = Mathf.Clamp(BatheUI.i.partcle.maxParticles, 0, 200);
                    }

                    // The brush turns off the water and fog emitters so only the spark effect
                    // follows the finger.
                    if (BatheUI.i.isBrush)
                    {
                        if (BatheUI.i.particleWater.emit)
                        {
                            BatheUI.i.particleWater.emit = false;
                        }

                        if (BatheUI.i.particleFog.enableEmission)
                        {
                            BatheUI.i.particleFog.enableEmission = false;
                        }

                        // While the finger is moving, the spark follows it and gets a random start
                        // delay between 2.5 and 8.5 seconds; when the motion ends the spark is
                        // switched off.
                        if (e.Phase == FingerMotionPhase.Updated)
                        {
                            BatheUI.i.particleSpark.transform.position = pos;
                            BatheUI.i.particleSpark.enableEmission = true;
                            BatheUI.i.particleSpark.startDelay = UnityEngine.Random.Range(2.5f, 8.5f);
                        }
                        else if (e.Phase == FingerMotionPhase.Ended)
                        {
                            BatheUI.i.particleSpark.enableEmission = false;
                        }
                    }
                }//end if (BatheUI.i.isWater || BatheUI.i.isBrush)
            }
        }//end if(BatheUI.i != null)
    }
}
