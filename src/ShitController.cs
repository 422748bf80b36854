/*
 * Handles a dragged dropping in a visited home. While dragged, it records itself as the current
 * drag in GlobalParameters and swaps the menu's main button sprite when the pointer is over it.
 * Released over that button, it is removed, destroyed and passed to the logic's BackShit. Update
 * keeps it upright and not below y 0. Exit returns any waiting pet to its AI state.
 */
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class ShitController : ItemBase
{
    ShitData shitData;

    public void SetData(ShitData data)
    {
        shitData = data;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        base.CallOnDrag(gesture, position);

        // The main button shows its dust-on sprite only while the pointer hits it; otherwise it
        // shows the plain dust sprite.
        if (GetCurrentHitUIObj() != null && GetCurrentHitUIObj() == UIParent.GetUI<MenuUI>().mainBtnTf.gameObject)
        {
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToDustOn();
        }
        else
        {
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToDust();
        }

        GlobalParameters.curDragShit = shitData;
        GlobalParameters.curDragShitController = this;

        transform.localEulerAngles = Vector3.zero;
        return true;
    }

    /// <summary>
    /// Set on release and cleared by a floor trigger; Update zeroes the rotation either way.
    /// </summary>
    bool bFalling;

    public override bool CallOnDragEnd()
    {
        bFalling = true;

        transform.localEulerAngles = Vector3.zero;
        // Released over the menu's main button: the dropping is removed from the visited home and destroyed.
        if (UICamera.Raycast(Input.mousePosition) && UICamera.lastHit.transform == UIParent.GetUI<MenuUI>().mainBtnTf)
        {
            ShitMgr.i.RemoveShit(UserMgr.i.curVisitUserId, shitData.shitId);
            CallGC();
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        }

        UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        GlobalParameters.curDragShit = null;
        GlobalParameters.curDragShitController = null;

        Exit();
        return true;
    }

    public override void CallGC(bool manual = false)
    {
        // Frees the pet, destroys the object and sends BackShit for the visited user. When
        // CallOnDragEnd calls Exit again afterwards, tarPet is already null.
        base.CallGC(manual);

        Exit();
        GameTool.Destroy(this.gameObject);
        GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.ShitLogic>().BackShit(UserMgr.i.curVisitUserId, shitData.shitId, null);
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        return true;
    }

    void Update()
    {
        if (bFalling)
        {
            transform.localEulerAngles = Vector3.zero;
        }

        transform.localEulerAngles = Vector3.zero;

        // A position below the floor is clamped to y 0, and the pet is freed when that happens.
        Vector3 org = transform.localPosition;
        if (org.y < 0)
        {
            org.y = 0;
            Exit();
        }
        transform.localPosition = org;
    }

    public void Exit()
    {
        // Sends the waiting pet to its dz_ai state and forgets it, so repeated calls do nothing.
        if (tarPet != null)
        {
            NAIUtils.SetState(tarPet, "ai", "dz_ai", null, null);
            tarPet = null;
        }
    }

    public override void OnTriggerEnter(Collider collisionInfo)
    {
        base.OnTriggerEnter(collisionInfo);

        // A floor contact ends the falling state; Exit runs on any trigger entry.
        if (collisionInfo.gameObject.CompareTag("floor"))
        {
            bFalling = false;

            Vector3 org = transform.localPosition;
            if (org.y < 0)
            {
                org.y = 0;
            }
        }

        Exit();
    }

    public override void OnTriggerExit(Collider collisionInfo)
    {
        base.OnTriggerExit(collisionInfo);
    }

    public override void OnTriggerStay(Collider collisionInfo)
    {
        base.OnTriggerStay(collisionInfo);
    }
}
