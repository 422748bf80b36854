/*
 * Makes a placed bag item draggable in the room. Dragging moves the item to the pointer, turns
 * pointer height into depth inside House.i.ActScope and keeps it above the floor, and lights up
 * the menu button while the pointer is over it. When the drag ends over that button, mData goes
 * back to the bag and the object is destroyed. When it ends in the bottom-right corner, the object
 * is destroyed. Otherwise a dragged item is dropped with gravity.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;

public class ItemBase : ItemBaseFG
{
    /// <summary>
    /// Bag record for this item; CallOnDragEnd passes it to ItemManager.RecoverItem when the item
    /// is dropped on the menu button.
    /// </summary>
    public BagItem mData; // 数据部分
    /// <summary>
    /// Set on every CallOnDrag and cleared in CallOnDragEnd. The drag end resets scale and rotation
    /// and hands the item back to physics only while it is set.
    /// </summary>
    public bool isDraged = false;
    Transform touchedFloor;
    public NNPetAI tarPet;

    public virtual void Init()
    {

    }


    public override bool CallOnFingerHover()
    {
        return base.CallOnFingerHover();
    }

    public override bool CallOnDragStart(DragGesture gesture)
    {
        DebugTool.Log("CallOnDragStart");
        // Moves the item to the pointer first, so the pet is told to follow the item at its new
        // position.
        UpdatePosition(gesture);
        PetAICtrl.i.FollowItem(this);
        return true;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        isDraged = true;
        UpdatePosition(gesture);



        // UICamera.lastHit holds the latest UI raycast. While that is the menu button, the button
        // shows its highlighted sprite.
        if (UICamera.lastHit.transform == UIParent.GetUI<MenuUI>().transform)
        {
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMainOn();
        }
        else
        {
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        }

        return true;
    }

    public override bool CallOnDragEnd()
    {

        // Raycast refreshes lastHit for the current mouse position. The && stops an old lastHit
        // from being compared when nothing is hit.
        if (UICamera.Raycast(Input.mousePosition) &&UICamera.lastHit.transform == UIParent.GetUI<MenuUI>().transform)
        {
            ItemManager.RecoverItem(mData,true);
            Destroy(gameObject);
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
            return true;
        }
        // 边缘检测，根据分辨率算目标边缘偏移量
        UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        const float RIGHT_BOTTOM_OFFSET = 100;
        // The margin is 100 pixels on a 1024x768 layout, scaled to the real screen: at 2048x1536
        // both offsets become 200, so the drop zone is the 200x200 corner.
        float offsetX = RIGHT_BOTTOM_OFFSET * Screen.width / 1024f;
        float offsetY = RIGHT_BOTTOM_OFFSET * Screen.height / 768f;
        // Screen y counts up from the bottom, so the bottom-right zone is below offsetY.
        if (Input.mousePosition.x > Screen.width - offsetX &&
            Input.mousePosition.y < offsetY)
        {
            Destroy(gameObject);
            return true;
        }

        if (isDraged)
        {
            isDraged = false;
            transform.localScale = new Vector3(1, 1, 1);
            transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
            if (rigidbody != null)
            {
                rigidbody.useGravity = true;
                rigidbody.isKinematic = false;
                // VelocityChange ignores mass, so the item gets a downward speed of 100 at once
                // instead of starting its fall from rest.
                rigidbody.AddForce(-Vector3.up * 100, ForceMode.VelocityChange);
            }
        }

        return true;
    }

    public virtual void OnTriggerEnter( Collider collisionInfo )
    {

        if (collisionInfo.transform.CompareTag( "floor" ))
        {
            touchedFloor = collisionInfo.transform;

            // Zeroing local rotation keeps the item upright while it is on a floor.
            transform.localEulerAngles = Vector3.zero;
        }

        // 限制摆放坐标
        Vector3 pos = transform.localPosition;
        if (pos.y < 0f)
        {
            pos.y = 0f;
        }
        transform.localPosition = pos;
    }

    public virtual void OnTriggerExit( Collider collisionInfo )
    {

        if (collisionInfo.transform.CompareTag( "floor" ))
        {
            touchedFloor = null;

            transform.localEulerAngles = Vector3.zero;
        }
    }

    public virtual void OnTriggerStay( Collider collisionInfo )
    {

        if (collisionInfo.transform.CompareTag( "floor" ))
        {
            touchedFloor = collisionInfo.transform;

            transform.localEulerAngles = Vector3.zero;
        }
    }

    public override bool CallOnFingerDown( FingerDownEvent e )
    {
        // Touching an item closes the menu and clears the button highlight before the base
        // handling runs.
        UIParent.GetUI<MenuUI>().MenuClose();
        UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        return base.CallOnFingerDown(e);
    }

    public virtual void CallGC( bool manual = false )
	{
	}

    public virtual void UpdateItemSurplusStage()
	{
	}

    public virtual void UpdatePosition( DragGesture gesture )
    {
        // Projects the item to get its screen depth, then unprojects the pointer at that same
        // depth, so the item keeps its distance from the camera.
        Vector3 poisition = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(transform.localPosition);
        Vector3 lastPosition = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(gesture.Position.x, gesture.Position.y, poisition.z));
        transform.position = lastPosition;

        Vector3 pos1 = transform.localPosition;

        float height = Input.mousePosition.y / Screen.height;
        if (House.i != null)
        {
            // The factor (ActScope[2]-ActScope[3]) * 480/|ActScope[2]-ActScope[3]| is always ±480,
            // so depth spans 480 units from ActScope[3] whatever the scope width. With scope
            // -200..300 and the pointer halfway up, z = 300-240 = 60.
            pos1.z = House.i.ActScope[3] + height * (House.i.ActScope[2] - House.i.ActScope[3]) * (480 / Mathf.Abs(House.i.ActScope[2] - House.i.ActScope[3]));

            // Clamps depth into [ActScope[2], ActScope[3]]. With the example scope, a pointer at
            // the top gives -180, which stays as it is.
            if (pos1.z < House.i.ActScope[2])
            {
                pos1.z = House.i.ActScope[2];
            }
            if (pos1.z > House.i.ActScope[3])
            {
                pos1.z = House.i.ActScope[3];
            }

            // Keeps the item at least 2 units above the current floor height, or above yardFloor1
            // when in the yard.
            if (GlobalParameters.CurLocation != Location.Yard)
            {
                if (pos1.y < 2 + GlobalParameters.CurFloorPositionY)
                {
                    pos1.y = 2 + GlobalParameters.CurFloorPositionY;
                }
            }
            else
            {
                if (pos1.y < House.i.yardFloor1.localPosition.y + 2)
                {
                    pos1.y = House.i.yardFloor1.localPosition.y + 2;
                }
            }
        }
        transform.localPosition = pos1;

        transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Places the item the same way for a raw screen point, but depth is clamped only against
    /// ActScope[2].
    /// </summary>
    public virtual void UpdatePosition(Vector2 e)
    {
        Vector3 poisition = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(transform.localPosition);
        Vector3 lastPosition = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(e.x, e.y, poisition.z));
        transform.position = lastPosition;

        Vector3 pos1 = transform.localPosition;

        float height = Input.mousePosition.y / Screen.height;
        if (House.i != null)
        {
            pos1.z = House.i.ActScope[3] + height * (House.i.ActScope[2] - House.i.ActScope[3]) * (480 / Mathf.Abs(House.i.ActScope[2] - House.i.ActScope[3]));

            if (pos1.z < House.i.ActScope[2])
            {
                pos1.z = House.i.ActScope[2];
            }

            if (GlobalParameters.CurLocation != Location.Yard)
            {
                if (pos1.y < 2 + GlobalParameters.CurFloorPositionY)
                {
                    pos1.y = 2 + GlobalParameters.CurFloorPositionY;
                }
            }
            else
            {
                if (pos1.y < House.i.yardFloor1.localPosition.y + 2)
                {
                    pos1.y = House.i.yardFloor1.localPosition.y + 2;
                }
            }
        }
        transform.localPosition = pos1;

        transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Casts a ray through the mouse position with UICamera.currentCamera against physics
    /// colliders. It returns the object hit, or null when nothing is hit.
    /// </summary>
    public virtual GameObject GetCurrentHitUIObj()
    {
        Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast( ray, out hit ))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
