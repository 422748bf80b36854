/*
 * Routes finger and gesture events in a room to the touched object's ItemBaseFG handler, to the
 * bath UI when one is open, or to the house camera. Finger up, down and move first check
 * BatheUI.i, which takes over the touch while it exists. The other events look up ItemBaseFG on
 * the selection and call the matching Call method. A drag tracks one finger from Started to Ended:
 * a drag that starts on an item goes to that item, and any update the item's handler leaves
 * unconsumed pans the camera by a third of the finger movement. The camera is looked up lazily
 * through houseCamera.
 */
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using UnityEngine;


[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(FingerHoverDetector))]
[RequireComponent(typeof(DragRecognizer))]
[RequireComponent(typeof(TapRecognizer))]
public class RoomFG : YxBaseFG
{
    private GameObject gCurSelectGameObj;

    /// <summary>
    /// Index of the finger that began the current drag, or -1; updates from any other finger are
    /// ignored.
    /// </summary>
    public int dragFingerIndex = -1;

    public GameObject dragObject;

    public ItemBaseFG dragFg;

    /// <summary>
    /// Set whenever a drag starts, which allows camera panning; it is cleared only when an item
    /// drag ends.
    /// </summary>
    private bool bInDragCamera;

    private float preMoveX;

    /// <summary>
    /// A point 10,000,000 units up, used as a not-set marker; screenPosition is reset to it when an
    /// item drag ends.
    /// </summary>
    private static Vector3 InvalidVector3 = Vector3.up * 10000000f;

    private HouseCamera _houseCamera;

    Vector3 screenPosition = InvalidVector3, position = InvalidVector3;

    #region Init

    /// <summary>
    /// Looks up HouseCamera on House.i.ActCamera on first use and caches it; Start also fills the
    /// cache.
    /// </summary>
    public HouseCamera houseCamera
    {
        get
        {
            if (_houseCamera == null)
            {
                _houseCamera = House.i.ActCamera.GetComponent<HouseCamera>();
            }
            return _houseCamera;
        }
    }

    private void Start()
    {
        m_MainCamera = (House.i.ActCamera.camera);
        CheckEnable();
        // UIStopUP is registered as uiStopUPDelegate; when invoked, it ends any drag held by
        // GlobalParameters.curDragShitController.
        uiStopUPDelegate = UIStopUP;
        _houseCamera = House.i.ActCamera.GetComponent<HouseCamera>();
    }
    private void UIStopUP(FingerEvent e)
    {
        if (GlobalParameters.curDragShitController != null)
        {
            GlobalParameters.curDragShitController.CallOnDragEnd();
        }
    }
    public override void CheckEnable()
    {
        // ScreenRaycaster is checked here even though it is not among the RequireComponent
        // attributes; if it or any required detector is missing, the script disables itself.
        if (!GetComponent<ScreenRaycaster>() ||
            !GetComponent<FingerUpDetector>() ||
            !GetComponent<FingerDownDetector>() ||
            !GetComponent<FingerMotionDetector>() ||
            !GetComponent<FingerHoverDetector>() ||
            !GetComponent<DragRecognizer>() ||
            !GetComponent<TapRecognizer>()
            )
        {
            DebugTool.LogWarning("缺少必须组件，无法启动");
            enabled = false; //禁用脚本
        }
    }

    #endregion

    #region Override

    public override void OnFingerUpImpl(FingerUpEvent e)
    {
        base.OnFingerUpImpl(e);
        //是浴室就自己操作
        if (BatheUI.i != null)
        {
            if (BatheUI.i.isWash || BatheUI.i.isWater || BatheUI.i.isBrush)
            {
                BatheUI.i.StopBathe();
            }
            if (BatheUI.i.particleSpark.enableEmission)
            {
                BatheUI.i.particleSpark.enableEmission = false;
            }
            BatheUI.i.particleWater.emit = false;
            if (BatheUI.i.partcle.enableEmission && BatheUI.i.partcle.isPlaying && BatheUI.i.isWash)
            {
                BatheUI.i.partcle.Pause();
                BatheUI.i.partclePao.enableEmission = false;
            }
            return;
        }
        GameObject gameObj = e.Selection;
        if (gameObj != null)
        {
            ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();
            if (fItem != null)
            {
                bool b = fItem.CallOnFingerUp();
                if (b)
                {
                    return;
                }
            }
            else
            {
                // Releasing over a selection without ItemBaseFG lets the camera revert; with no
                // selection at all nothing happens.
                houseCamera.RevertX();
                houseCamera.RevertY();
            }
        }
    }

    public override void OnFingerDownImpl(FingerDownEvent e)
    {
        base.OnFingerDownImpl(e);

        if (BatheUI.i != null)
        {
            // In watering mode a press moves the water stream to the finger, starts emitting and
            // swaps any playing sound for the looping flush sound. Other bath modes ignore the
            // press, and items never see it.
            if (BatheUI.i.isWater)
            {
                BatheUI.i.UpdateBathWaterPosition(e.Position);
                BatheUI.i.particleWater.emit = true;
                AudioFactory.i.StopSound();
                AudioFactory.i.PlaySound("Audio/Sound/flush", true);
            }
            return;
        }
        GameObject gameObj = e.Selection;
        if (gameObj != null)
        {
	        ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();
	        if (fItem != null)
	        {
		        bool b = fItem.CallOnFingerDown(e);
	        }

	        // A press on anything other than gold or exp also raycasts the Obstacle layer and
	        // forwards the press to every gold or exp item on that ray, so items behind the
	        // touched object receive it too. This ray uses Input.mousePosition rather than
	        // e.Position.
	        if (gameObj.CompareTag("gold") || gameObj.CompareTag("exp"))
	        {

	        }
	        else
	        {
		        Ray ray = m_MainCamera.camera.ScreenPointToRay(Input.mousePosition);

		        RaycastHit[] hits = Physics.RaycastAll(ray, 100000f, LayerTool.GetLayerId("Obstacle"));
		        if (hits != null && hits.Length > 0)
		        {
			        for (int i = 0; i < hits.Length; i++)
			        {
				        if (hits[i].transform.gameObject.CompareTag("gold") ||
				            hits[i].transform.gameObject.CompareTag("exp"))
				        {
					        ItemBaseFG yxCollider = hits[i].collider.transform.GetComponent<ItemBaseFG>();
					        if (null != yxCollider)
					        {
						        yxCollider.CallOnFingerDown(e);
                            }
				        }
			        }
		        }
	        }

            if (e.Selection != null)
            {
                // The selection also gets an OnClick message after its ItemBaseFG handler;
                // DontRequireReceiver skips objects that have no receiver.
                e.Selection.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            //world
	        Ray ray = m_MainCamera.camera.ScreenPointToRay(e.Position);
	        // With nothing selected, the first collider on the ray through the finger gets
	        // OnClick; a miss leaves hit.transform null, and the method returns.
	        RaycastHit hit;
	        Physics.Raycast( ray, out hit);
	        if (hit.transform == null)
	        {
		        return;
            }
	        if (hit.transform != null)
	        {
		        hit.transform.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	        }
	    }

    }

    public override void OnFingerMoveImpl(FingerMotionEvent e)
    {
        base.OnFingerMoveImpl(e);
        if (BatheUI.i != null && BatheUI.i.isWater)
        {
	        // The first move of a watering gesture starts emission and bathing; later moves only
	        // track the finger.
	        if (e.Phase == FingerMotionPhase.Started)
	        {
		        BatheUI.i.particleWater.emit = true;
		        BatheUI.i.CallToBathe();
	        }

            BatheUI.i.UpdateBathWaterPosition(e.Position);
            // A paused bubble particle is restarted with zero emission and a 0.05 second lifetime.
            if (BatheUI.i.partcle.isPaused)
            {
                BatheUI.i.partcle.Play();
                BatheUI.i.partcle.emissionRate = 0;
                BatheUI.i.partcle.particleSystem.startLifetime = 0.05f;
            }
            // Each move event lowers maxParticles by one, clamped to 0..200; starting from 200, 50
            // move events leave 150.
            if (BatheUI.i.partcle.maxParticles > 0)
            {
                BatheUI.i.partcle.maxParticles--;
                BatheUI.i.partcle.maxParticles = Mathf.Clamp(BatheUI.i.partcle.maxParticles, 0, 200);
            }
            if (BatheUI.i.partclePao.isPlaying)
            {
                BatheUI.i.partclePao.enableEmission = false;
            }
        }
        GameObject gameObj = e.Selection;
        // Items receive moves only while the camera could be dragged or the bath UI is open.
        if (gameObj != null &&
            (CanDragCamera() || BatheUI.i != null)
            )
        {
            ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();

            if (fItem != null)
            {
                Ray ray = m_MainCamera.ScreenPointToRay(e.Position);

                RaycastHit hit;
                // The item gets the world point under the finger; a move that hits no collider
                // within 5000 units is not forwarded.
                if (Physics.Raycast(ray, out hit, 5000))
                {
                    bool b = fItem.CallOnFingerMove(e, hit.point);
                    if (b)
                    {
                        return;
                    }
                }
            }
        }

    }

    public override void OnFingerHoverImpl(FingerHoverEvent e)
    {
        base.OnFingerHoverImpl(e);
        GameObject gameObj = e.Selection;
        if (gameObj != null)
        {
            ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();
            if (fItem != null)
            {
                bool b = fItem.CallOnFingerHover();
                if (b)
                {
                    return;
                }
            }
        }
    }

    public override void OnTapImpl(TapGesture gesture)
    {
        base.OnTapImpl(gesture);
        // Taps are ignored entirely in train mode.
        if (GlobalParameters.IsTrainMode)
        {
            return;
        }

        GameObject gameObj = gesture.Selection;
        if (gameObj != null)
        {
            ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();
            if (fItem != null)
            {
                bool b = fItem.CallOnTap();
                if (b)
                {
                    return;
                }
            }
        }
    }

    public override void OnDoubleTapImpl(TapGesture gesture)
    {
        base.OnDoubleTapImpl(gesture);
        // Unlike single taps, double taps still reach items in train mode.
        GameObject gameObj = gesture.Selection;
        if (gameObj != null)
        {
            ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();
            if (fItem != null)
            {
                bool bResult = fItem.CallOnDoubleTap(GameTool.CovertToVector3(gesture, gesture.Selection.transform, m_MainCamera));
                if (bResult)
                {
                    return;
                }
            }
        }
    }

    public override void OnDragImpl(DragGesture gesture)
    {
        base.OnDragImpl(gesture);
        // The practice UI sees every drag while it is training a gesture, in addition to the
        // normal handling below.
        if (PracticeUI.i != null && PracticeUI.i.IsTrainGesture())
        {
            PracticeUI.i.OnDrag2(gesture);
        }

        FingerGestures.Finger finger = gesture.Fingers[0];
        var obj = gesture.Selection;

        // A new drag claims this finger and allows camera panning; only a selection with
        // ItemBaseFG becomes the drag target.
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            dragFingerIndex = finger.Index;
            bInDragCamera = true;
            if (obj == null)
            {
                return;
            }

            ItemBaseFG fItem = obj.GetComponent<ItemBaseFG>();
            if (fItem == null)
            {
                return;
            }

            dragObject = obj;
            dragFg = fItem;

            bool b = dragFg.CallOnDragStart(gesture);
        }
        else
        {
            if (gesture.Phase == ContinuousGesturePhase.Ended)
            {
                // An item drag ends through the item's own handler. A camera drag instead applies
                // the final delta once more, at a third of its size and with y inverted.
                if (dragFg != null)
                {
                    screenPosition = InvalidVector3;

                    bool b = dragFg.CallOnDragEnd();

                    dragObject = null;
                    dragFg = null;
                    bInDragCamera = false;
                }
                else if (bInDragCamera && CanDragCamera())
                {
                    float x = gesture.DeltaMove.x;
                    float y = gesture.DeltaMove.y;

                    houseCamera.MoveX(x / 3);
                    houseCamera.MoveY(-y / 3);
                }
                return;
            }
            // Later phases from a different finger are dropped.
            if (finger.Index == dragFingerIndex)
            {
                if (gesture.Phase == ContinuousGesturePhase.Updated)
                {
                    if (dragFg != null)
                    {
                        // The item handler gets the world point from GetWorldPos; returning true
                        // keeps the camera still, and false lets the same movement pan it.
                        bool b = dragFg.CallOnDrag(gesture, GetWorldPos(gesture.Position));
                        if (b)
                        {
                            return;
                        }
                    }
                    if (bInDragCamera && CanDragCamera())
                    {
                        // Pixels are scaled down by three and y is inverted: a 30 pixel move right
                        // and up calls MoveX(10) and MoveY(-10).
                        float x = gesture.DeltaMove.x;
                        float y = gesture.DeltaMove.y;

                        houseCamera.MoveX(x / 3);
                        houseCamera.MoveY(-y / 3);
                    }
                }
                else
                {
                    // Any phase other than Updated drops the drag target and releases the finger.
                    dragFingerIndex = -1;
                    dragObject = null;
                    dragFg = null;
                }
            }
        }
    }
    public override bool CanDragCamera()
    {
        return base.CanDragCamera() && House.i.mAbleDragCamera;
    }

    public override void OnSwipeImpl(SwipeGesture gesture)
    {
        base.OnSwipeImpl(gesture);
        GameObject gameObj = gesture.Selection;
        if (gameObj != null)
        {

            ItemBaseFG fItem = gameObj.GetComponent<ItemBaseFG>();
            if (fItem != null)
            {
                bool bResult = fItem.CallOnSwipe(gesture);
                if (bResult)
                {
                    return;
                }
            }
        }
    }

    #endregion


    /// <summary>
    /// Only the z of screenPosition is used: x and y come from the current mouse position, and the
    /// resulting world point is then shifted by position.
    /// </summary>
    public Vector3 GetWorldPos(Vector3 screenPosition, Vector3 position)
    {
        screenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
        Vector3 worldPos = m_MainCamera.ScreenToWorldPoint(screenPosition);
        worldPos += position;
        return worldPos;
    }

    public Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = m_MainCamera.ScreenPointToRay(screenPos);
        // Depth along the ray is 650 at the screen centre and shrinks toward the sides, because
        // the distance from the centre is divided by the width and then by 2. With width 1000, x
        // 500 gives 650, and x 0 gives 650 * (1 - 0.25) = 487.5.
        float pointZ = 650 * (1 - Mathf.Abs(Constants.screenWidth / 2f - screenPos.x) / Constants.screenWidth / 2f);
        return ray.GetPoint(pointZ);
    }

    public override void OnCustomGestureImpl(PointCloudGesture gesture)
    {
        base.OnCustomGestureImpl(gesture);
        // Custom gestures count only when the current pet exists, has data and has IsMy set.
        if (PetAICtrl.i.CurrPetAI == null || PetAICtrl.i.CurrPetAI.mPetData == null || !PetAICtrl.i.CurrPetAI.mPetData.IsMy)
        {
            DebugTool.LogError("=================================================手势识别 数据不对");
            return;
        }

		if (PracticeUI.i == null)
		{
            // If the practice UI is closed, it is opened and this gesture is dropped; only later
            // gestures reach it.
            PracticeUI.OpenUI();
            DebugTool.LogError("=================================================PracticeUI 为空");
            return;
		}

        // Outside train mode the pet must also have active gesture data.
        if (!PetAICtrl.i.CurrPetAI.mPetData.HasActiveGestureData && !GlobalParameters.IsTrainMode)
        {
            DebugTool.LogError("=================================================没有有效的手势数据 为空");
            return;
        }

        if (PracticeUI.i != null)
        {
            DebugTool.LogError("=================================================开始识别 data:" + PetAICtrl.i.CurrPetAI.mPetData);
            PracticeUI.i.OnCustomGesture2(gesture);
        }
    }

}
