/*
 * Handles a hurdle being hit during a race. When something enters the trigger, the hitter is
 * turned into a target: the object itself if it has a CharacterController, otherwise a PetFG's
 * mTargetGo. The code then branches on RaceLogic's current race type. In a hurdle race only the
 * scene's race pet counts: without a shield the race ends, and with one the hurdle is knocked
 * over. Bet races hand the hit to DoBetAI, and other types hand it to DoHurdle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class RaceHurdles : RaceBaseItem
{
    [HideInInspector]
    public bool canCollider = true;

    void Awake()
    {
        type = RaceItem.KUALAN;
    }

    void OnTriggerEnter(Collider other)
    {
        // Hits from colliders tagged "shit" are ignored, as is any hit after canCollider has been
        // cleared.
        if (other.tag.CompareTo("shit") == 0 || !canCollider)
		{
			return;
		}

        // target stays null when the collider has neither component, and the bet and default
        // branches still pass that null on.
        GameObject target = null;
        CharacterController player = other.gameObject.GetComponent<CharacterController>();
        if (player == null)
        {
            PetFG pet = other.gameObject.GetComponent<PetFG>();
            if (pet != null)
            {
                target = pet.mTargetGo;
            }
        }
        else
        {
            target = other.gameObject;
        }

        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.HURDlERACE)
        {
            // Hits from any other target leave the collider active, so the hurdle can still react
            // later.
            if (target == RaceScene.i.racePet.gameObject)
            {
                // Turning off both the collider and the flag makes the hurdle react only once.
                GetComponent<BoxCollider>().enabled = false;
                canCollider = false;

                if (!RaceScene.i.IsInShield)
                {
                    GameBridge.logicMgr.GetLogic<RaceLogic>().DoRaceEnd();
                }
                else
                {
                    StartCoroutine(AnimHurdles());
                }
            }
        }
        else if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            // In this branch and the default one, the hurdle is switched off whatever the target
            // is.
            GetComponent<BoxCollider>().enabled = false;
            canCollider = false;
            GameBridge.logicMgr.GetLogic<RaceLogic>().DoBetAI(gameObject, type, target, idx);
        }
        else
        {
            DebugTool.Log("hit hurdles");
            GetComponent<BoxCollider>().enabled = false;
            canCollider = false;
            GameBridge.logicMgr.GetLogic<RaceLogic>().DoHurdle(gameObject, target);
        }
    }

    public void DoAnimHurdles()
    {
        StartCoroutine(AnimHurdles());
    }

    IEnumerator AnimHurdles()
    {
        // The hurdle slides 5 units along local x while its z rotation tweens to 90 degrees, both
        // over 0.3 seconds.
        Vector3 fromPos = transform.localPosition;
        Vector3 toPos = fromPos;
        toPos.x -= 5.0f;

        YXTweenTool.SetTweenPosition(gameObject, 0.3f, fromPos, toPos, null);

        Vector3 fromEuler = transform.localEulerAngles;
        Vector3 toEuler = fromEuler;
        toEuler.z = 90.0f;
        YXTweenTool.SetTweenRotation(gameObject, 0.0f, 0.3f, fromEuler, toEuler, UITweener.Method.EaseInOut, null);

        // The one-second wait has no code after it, so it only delays the end of the coroutine.
        yield return new WaitForSeconds(1.0f);
    }
}
