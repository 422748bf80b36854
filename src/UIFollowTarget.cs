/*
 * Keeps a UI object over a target transform, normally a pet's head, by projecting the target
 * through its layer's camera to the screen. The screen point is then mapped back through the UI
 * camera, and local offsets are added on top. AddToPetHead attaches and sets up the component.
 * Init runs once, lazily, as soon as tfTarget is set. GetPetHeadLocalPosition does the same
 * projection once without following.
 */
using System;
using Com.Zalsafen.Common.Tool;
using UnityEngine;


/// <summary>
/// 将UI 物体跟随一个目标物体
/// 注意：只能执行一次
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
    //目标物体
    public Transform tfTarget;

    /// <summary>
    /// Camera that renders the target's layer, used to project it to the screen.
    /// </summary>
    private Camera parantCamera;
    private Camera uiCamera;


    /// <summary>
    /// Offsets added in the UI object's local space after projection.
    /// </summary>
    public float offY;
    public float offX;

    /// <summary>
    /// World offsets from the target, scaled by the pet's local scale times 10/4; petOffY 5 at
    /// scale 0.4 gives 5 * 0.4 * 2.5 = 5 units.
    /// </summary>
    public float petOffX;
    public float petOffY;

    bool isInit;

    public bool iskeepYasFirst = false;//是否保留开始位置的y轴高度 不在做更新了
    float yAtFirst;

    NNPetAI petAI;

    void Start()
    {
        Init();
    }

    void Init()
    {
        // Returns at once once initialized, and until a target exists.
        if (tfTarget == null || isInit)
            return;

        parantCamera = NGUITools.FindCameraForLayer(tfTarget.gameObject.layer);
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        if (iskeepYasFirst)
        {
            // The y captured here is reused for every frame when iskeepYasFirst is set.
            Vector3 pos= GetWorldPosition();
            yAtFirst = pos.y;
        }

        isInit = true;
    }

    void Update()
    {

        // Also called here so a target assigned after Start still gets initialized.
        Init();

        if (!isInit)
            return;

        try
        {
            if (parantCamera == null || uiCamera == null || petAI==null || tfTarget==null)
            {
                return;
            }

            Vector3 parentPos = parantCamera.WorldToScreenPoint(GetTargetWorldPostion());
            // Screen point mapped at a depth of 1 from the UI camera.
            transform.position = uiCamera.ScreenToWorldPoint(new Vector3(parentPos.x,
                                                            parentPos.y,
                                                            1f));
            // Position is reset from the projection every frame before adding the offsets, so they
            // do not accumulate.
            transform.localPosition = new Vector3(transform.localPosition.x + offX,
                                               transform.localPosition.y + offY,
                                               transform.localPosition.z);
        }
        catch (Exception e)
        {
            DebugTool.LogError("----------------------" + e.Message + "  " + e.StackTrace);
        }
    }


    Vector3 GetWorldPosition()
    {
        return new Vector3(tfTarget.position.x + petOffX * petAI.transform.localScale.x * 10 / 4, tfTarget.position.y + petOffY * petAI.transform.localScale.y * 10 / 4, tfTarget.position.z);
    }

    protected virtual Vector3 GetTargetWorldPostion()
    {
        Vector3 oldPos=GetWorldPosition();
        // With iskeepYasFirst, only x and z follow the target and y stays at the value captured in
        // Init.
        return new Vector3(oldPos.x, iskeepYasFirst ? yAtFirst : oldPos.y, oldPos.z);
    }

    /// <summary>
    /// 添加随宠物头部移动的物体
    /// </summary>
    /// <param name="goAdd">添加</param>
    /// <param name="offX">相对于移动物体的偏移位置</param>
    /// <param name="offY"></param>
    /// <returns></returns>
    public static UIFollowTarget AddToPetHead(NNPetAI petAI, GameObject goAdd, float offX = 0, float offY = 0)
    {
        // Uses petOffY 5 above the head point and no x shift.
        return AddToPetHead(petAI, goAdd, offX, offY, 0, 5);
    }


    /// <summary>
    /// 设置跟随的位置
    /// </summary>
    /// <param name="petAI"></param>
    /// <param name="goAdd"></param>
    /// <param name="offX"></param>
    /// <param name="offY"></param>
    /// <param name="petOffX"></param>
    /// <param name="petOffY"></param>
    /// <returns></returns>
    public static UIFollowTarget AddToPetHead(NNPetAI petAI, GameObject goAdd, float offX, float offY, float petOffX, float petOffY,bool iskeepYasFirst=false)
    {
        if (petAI == null || goAdd == null)
        {
            DebugTool.LogError("=================================添加UIFollowTarget petAi 或者gogoAdd 为空");
            return null;
        }
        // An existing component is reused and reconfigured rather than duplicated.
        UIFollowTarget uitarget = goAdd.GetComponent<UIFollowTarget>();
        if (uitarget == null)
        {
            uitarget = goAdd.AddComponent<UIFollowTarget>();
        }

        uitarget.petAI = petAI;
        uitarget.tfTarget = petAI.petModeCtrl.mTfHead;
        uitarget.petOffX = petOffX;
        uitarget.petOffY = petOffY;

        uitarget.offX = offX;
        uitarget.offY = offY;

        uitarget.iskeepYasFirst = iskeepYasFirst;

        return uitarget;
    }

    public static Vector3 GetPetHeadLocalPosition(NNPetAI petAI, GameObject goAdd, float offX, float offY)
    {
        if (petAI == null || goAdd == null)
        {
            DebugTool.LogError("=================================添加GetPetHeadLocalPosition petAi 或者gogoAdd 为空");
            return Vector3.zero;
        }

        Camera parantCamera = NGUITools.FindCameraForLayer(petAI.gameObject.layer);
        Camera uiCamera = NGUITools.FindCameraForLayer(goAdd.layer);

        Transform tfTarget = petAI.petModeCtrl.mTfHead;

        // Uses the same fixed height of 5 scaled by the pet's y scale as the AddToPetHead default.
        Vector3 parentPos = parantCamera.WorldToScreenPoint(new Vector3(tfTarget.position.x ,
                                                                        tfTarget.position.y +5 * petAI.transform.localScale.y * 10 / 4,
                                                                        tfTarget.position.z));
        Vector3 targetPos = uiCamera.ScreenToWorldPoint(new Vector3(parentPos.x, parentPos.y, 1f));

        // Moves goAdd to the projected point as a side effect; the offsets are only in the
        // returned value and are not applied.
        goAdd.transform.position = targetPos;

        Vector3 localPos = new Vector3(goAdd.transform.localPosition.x + offX,
                                               goAdd.transform.localPosition.y + offY,
                                               goAdd.transform.localPosition.z);

        return localPos;
    }
}
