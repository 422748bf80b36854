/*
 * Receives touch and gesture events on a pet through virtual handlers that subclasses can
 * override. Only OnTap acts: it looks up the command for the pet's current behavior and interrupts
 * it with the pet's current callback param. OnFingerDown and OnDoubleTap only log, and the drag,
 * swipe, move and finger-up handlers are empty.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class PetEventHandler
{
    public PetEventHandler()
    {
    }

    #region Event

    public virtual void OnTap(NNPetAI ai, PetLocEnum loc)
    {
        DebugTool.Log("Pet Event - OnTap : ", loc);
        NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(ai, ai.curPetAIParam.curPlayBehavior.name);
        aiCmd.Interrupt(ai.curPetAIParam.naiCallbackParam);
    }

    public virtual void OnFingerDown(NNPetAI ai, PetLocEnum loc)
    {
        DebugTool.Log("Pet Event - OnFingerDown : ", loc);
    }

    public virtual void OnDoubleTap(NNPetAI ai, PetLocEnum loc)
    {
        DebugTool.Log("Pet Event - OnDoubleTap : ", loc);
    }

    public virtual void OnDrag(NNPetAI ai, PetLocEnum loc, Vector3 v, DragGesture gesture)
    {
    }

    public virtual void OnDragStart(NNPetAI ai, PetLocEnum loc, GameObject obj, DragGesture gesture)
    {
    }

    public virtual void OnDragEnd(NNPetAI ai, PetLocEnum loc)
    {
    }

    public virtual void OnFingerMove(NNPetAI ai, PetLocEnum loc, FingerMotionEvent e, Vector3 pos)
    {
    }

    public virtual void OnSwipe(NNPetAI ai, PetLocEnum loc, SwipeGesture gesture)
    {
    }

    public virtual void OnFingerUp(NNPetAI ai, PetLocEnum loc)
    {
    }

    #endregion
}
