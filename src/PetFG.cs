using UnityEngine;

/// <summary>
/// Sits on a collider of a pet's body part (one of the pet's collider cubes) and names the pet it
/// belongs to and the part. The scene's gesture component hands it the touches on the part, which
/// go on to the touch handler of the pet's AI (BaseAI.mPetEventHandler); a trigger touched by the
/// part can find the pet (race items take mTargetGo as the racer).
/// </summary>
public class PetFG : ItemBaseFG
{
    /// <summary>
    /// The pet's root object.
    /// </summary>
    public GameObject mTargetGo;

    /// <summary>
    /// The body part this collider covers.
    /// </summary>
    public PetLocEnum mLoc;

    private void Start()
    {
        NNPetAI ai = Pet;
        if (ai != null)
        {
            ai.AddColliderCube(gameObject);
        }
    }

    private NNPetAI Pet
    {
        get { return mTargetGo == null ? null : mTargetGo.GetComponent<NNPetAI>(); }
    }

    /// <summary>
    /// The handler of the pet's current AI; null when the pet has none yet.
    /// </summary>
    private PetEventHandler Handler(NNPetAI ai)
    {
        if (ai == null || ai.mCurAI == null)
        {
            return null;
        }
        return ai.mCurAI.mPetEventHandler;
    }

    public override bool CallOnTap()
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnTap(ai, mLoc);
        return true;
    }

    public override bool CallOnDoubleTap(Vector3 pos)
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnDoubleTap(ai, mLoc);
        return true;
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnFingerDown(ai, mLoc);
        return true;
    }

    public override bool CallOnFingerUp()
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnFingerUp(ai, mLoc);
        return true;
    }

    public override bool CallOnFingerMove(FingerMotionEvent e, Vector3 pos)
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnFingerMove(ai, mLoc, e, pos);
        return true;
    }

    public override bool CallOnSwipe(SwipeGesture gesture)
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnSwipe(ai, mLoc, gesture);
        return true;
    }

    public override bool CallOnDragStart(DragGesture gesture)
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnDragStart(ai, mLoc, gameObject, gesture);
        return true;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnDrag(ai, mLoc, position, gesture);
        return true;
    }

    public override bool CallOnDragEnd()
    {
        NNPetAI ai = Pet;
        PetEventHandler handler = Handler(ai);
        if (handler == null)
        {
            return false;
        }
        handler.OnDragEnd(ai, mLoc);
        return true;
    }
}
