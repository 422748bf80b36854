/*
 * Drives one placed house or yard item from its bag data. SetData binds the item and loads any
 * extra effect or night texture, and setting IsCommited to true at night adds a yard light glow.
 * While the paint manager is editing, drags move the selected item and taps open the paint editor.
 * Otherwise taps shake the item and then handle expiry, find harvests, album photos or the
 * trapeze. The trapeze play is a chain of tween callbacks (jump, swing, fall) that share petAI,
 * yardToyAI and swingCount until PlayTrapezeReset clears them.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Dto.Impl;
using System;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using System.IO;

public class PaintItemSrc : ItemBaseFG
{
    private const int SHAKE_AIXS_X = 1;
    private const int SHAKE_AIXS_Z = 2;
    /// <summary>
    /// Seconds passed to WaitForSeconds between cherry-falling cycles, so 600 is ten minutes.
    /// </summary>
    private const int CameraCheeryFallingInterval = 600;
    /// <summary>
    /// Resources folders; the item's sId is appended to form both the asset path and the name of
    /// the child it becomes.
    /// </summary>
    private const string PaintAddedEffectPath = "Prefab/PaintParticle/";
    private const string PaintAddedTexturePath = "Prefab/PaintTexture/";

    /// <summary>
    /// Starts true. The setter has a side effect: assigning true at night to a YardLightGlow item
    /// adds or reactivates the glow each time. Because the setter reads data.Sub in that case,
    /// SetData must run before a night-time commit.
    /// </summary>
    private bool _isCommited = true;
    public bool IsCommited
    {
        get { return _isCommited; }
        set
        {
            _isCommited = value;
            if (value && !GameTool.IsDay() && data.Sub == PaintItemSubType.YardLightGlow)
            {
                AddYardLightGlow();
            }
        }
    }

    public NNPetAI tarPet;  //待机宠物
    public BagItem data;       //对应的物品数据

    /// <summary>
    /// Effect currently attached to the active camera; each cycle destroys it and loads a
    /// replacement.
    /// </summary>
    private GameObject currCherryFalling;
    private bool bIsShaking;
    private UnityTimer shakeTimer;
    private ItemShaker itemShaker;
    /// <summary>
    /// yardToyAI and petAI are set together by PlayTrapeze and cleared together by
    /// PlayTrapezeReset; a non-null petAI is what IsUsed reports.
    /// </summary>
    private YardToyBaseAI yardToyAI;
    private NNPetAI petAI;
    /// <summary>
    /// Number of SwingComplelte calls in the current play; PlayTrapezeReset sets it back to 0.
    /// </summary>
    private int swingCount;

    /// <summary>
    /// Last pointer position in a paint drag. Vector3.zero marks that no drag is in progress, and
    /// CallOnDragEnd sets it back.
    /// </summary>
    Vector3 lastPos = Vector3.zero;
    /// <summary>
    /// Largest movement per drag event on each axis.
    /// </summary>
    float maxSpeed = 10f;

    /// <summary>
    /// Picture path from the native picker, kept from SelectPhotoCallBack until the delayed upload
    /// in WaittoLoad.
    /// </summary>
    string imgPath = string.Empty;

    /// <summary>
    /// Time of the last handled trigger stay; OnTriggerStay uses it to handle at most one stay per
    /// second.
    /// </summary>
    float preChkStayTime = Time.time;

    private Vector3 dftAngle = Vector3.zero;
    /// <summary>
    /// Number of SwingComplelte calls after which the pet leaves the swing and the swing is rotated
    /// back to level.
    /// </summary>
    private int maxSwingCount = 8;

    /// <summary>
    /// Binds the bag item and applies setup by subtype. Input and trigger callbacks read data, so
    /// this must run first.
    /// </summary>
    public void SetData(BagItem item)
    {
        data = item;

        // Air conditioner subtypes have their BoxCollider disabled.
        if (item.Sub == PaintItemSubType.AirconditionOut || item.Sub == PaintItemSubType.Air_conditioner)
        {
            BoxCollider _collider = gameObject.GetComponent<BoxCollider>();
            if (_collider != null)
            {
                _collider.enabled = false;
            }
        }

        // An unexpired BulletScreen item with an added effect shows a child named after its sId.
        // An existing child is reactivated; otherwise the prefab loads asynchronously and is
        // parented 20 up and 3 forward.
        if (item.Sub == PaintItemSubType.BulletScreen && !item.isExpire && item.std.hasAddedEffect)
        {
            Transform effectTransform = this.transform.FindChild(item.sId);

            if (effectTransform != null)
            {
                effectTransform.gameObject.SetActive(true);
            }
            else
            {
                UnityTools.GetRes<GameObject>(PaintAddedEffectPath + item.sId, item.sId, delegate(string Path, string name, object obj, object param)
                {
                    // param is this.transform as passed to GetRes; both casts are checked because
                    // the load can return nothing or the item can be gone by then.
                    Transform tf = param as Transform;
                    GameObject go = obj as GameObject;
                    if (tf != null && go != null)
                    {
                        go.name = name;
                        go.transform.parent = tf;
                        go.transform.localPosition = new Vector3(0, 20f, 3f);
                        go.transform.localEulerAngles = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                    }
                }, this.transform);
            }

            // Starts the repeating camera effect; it runs as long as this component's coroutines
            // do.
            StartCoroutine(DoCameraCherryFalling());
        }

        // At night, items with an added texture swap their main texture at setup.
        if (!GameTool.IsDay() && item.std.hasAddedTexture)
        {
            ChangePaintTexture();
        }
    }

    public void ChangePaintTexture()
    {
        // Loads PaintAddedTexturePath + sId and puts it on this renderer. For the one item id
        // checked here, the child trapeze_swing gets the same texture.
        if (data != null && data.std.hasAddedTexture)
        {
            UnityTools.GetRes<Texture>(PaintAddedTexturePath + data.sId, data.sId, delegate(string Path, string name, object obj, object param)
            {
                Transform tf = param as Transform;
                Texture go = obj as Texture;
                if (tf != null && go != null)
                {
                    tf.gameObject.renderer.material.mainTexture = go;

                    if (data.sId == "42c01001")
                    {
                        Transform swingObj = tf.FindChild("trapeze_swing");
                        if (swingObj != null)
                        {
                            swingObj.gameObject.renderer.material.mainTexture = go;
                        }
                    }
                }
            }, this.transform);
        }
    }

    public void AddYardLightGlow()
    {
        // Reactivates the glow child named after sId, or loads the prefab and parents it at the
        // item's origin. CallOnTap destroys that child when the item is opened for editing, and
        // committing at night brings it back.
        if (data != null && data.std.hasAddedEffect)
        {
            if (this.transform.FindChild(data.sId) != null)
            {
                this.transform.FindChild(data.sId).gameObject.SetActive(true);
            }
            else
            {
                UnityTools.GetRes<GameObject>(PaintAddedEffectPath + data.sId, data.sId, delegate(string Path, string name, object obj, object param)
                {
                    Transform tf = param as Transform;
                    GameObject go = obj as GameObject;
                    if (tf != null && go != null)
                    {
                        go.name = name;
                        go.transform.parent = tf;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localEulerAngles = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                    }
                }, this.transform);
            }
        }
    }

    //花开文
    private System.Collections.IEnumerator DoCameraCherryFalling()
    {
        // Each cycle waits 600 seconds. In the yard, it replaces any earlier effect with one
        // loaded from the same path as the BulletScreen effect and parents it to the active
        // camera, 40 up and 40 forward.
        yield return new WaitForSeconds(CameraCheeryFallingInterval);

        if (GlobalParameters.CurLocation == Location.Yard && data != null)
        {
            if (currCherryFalling != null)
            {
                UnityTools.Destroy(currCherryFalling);
            }

            UnityTools.GetRes<GameObject>(PaintAddedEffectPath + data.sId, data.sId, delegate(string Path, string name, object obj, object param)
            {
                Transform tf = param as Transform;
                GameObject go = obj as GameObject;
                if (tf != null && go != null)
                {
                    currCherryFalling = go;
                    currCherryFalling.name = name;
                    currCherryFalling.transform.parent = tf;
                    currCherryFalling.transform.localPosition = new Vector3(0, 40f, 40f);
                    currCherryFalling.transform.localEulerAngles = Vector3.zero;
                    currCherryFalling.transform.localScale = Vector3.one;
                }
            }, House.i.ActCamera);

            // Eight seconds later the emitter is switched off, so no new particles start while the
            // existing ones finish.
            yield return new WaitForSeconds(8);

            if (currCherryFalling != null)
            {
                ParticleEmitter emitter = currCherryFalling.GetComponent<ParticleEmitter>();
                if (emitter != null)
                {
                    emitter.emit = false;
                }
            }
        }
        // Starts a new coroutine instead of looping. Every cycle reschedules, including one
        // outside the yard that skips the effect.
        StartCoroutine(DoCameraCherryFalling());
    }

    public override string GetKey()
    {
        return "furniture";
    }

    /// <summary>
    /// Moves the item only in paint state, only when this transform is the manager's current item,
    /// and only for freestanding subtypes, not wallpaper, wall, floor, rug, skirting, curtain,
    /// door, window, mutex or house items. Otherwise the drag makes this the current item without
    /// moving it and returns false.
    /// </summary>
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        if (GameHelper.GetPaintMgr().isInPaintState &&
                    data.Sub != PaintItemSubType.WallPaper_Wall && data.Sub != PaintItemSubType.WallPaper_Floor && data.Sub != PaintItemSubType.WallPaper_Skirting && data.Sub != PaintItemSubType.Curtain &&
                    data.Sub != PaintItemSubType.Floor && data.Sub != PaintItemSubType.Rug && data.Sub != PaintItemSubType.Skirting && data.Sub != PaintItemSubType.Wall && data.Sub != PaintItemSubType.Door && data.Sub != PaintItemSubType.Window && !data.IsMutexPaintItem &&
                    !data.IsHousePaintItem && GameHelper.GetPaintMgr().curSelectedItem == transform)
        {
            // The mouse position feeds only the lastPos checks; the amount moved comes from
            // gesture.DeltaMove.
            position = Input.mousePosition;
            GameHelper.GetPaintMgr().Select(data, gameObject, true);

            //用鼠标控制的话 用这个处理，用gesture.DeltaMove中对应的值去掉用不同的方法处理
            if (lastPos == Vector3.zero)
            {
                lastPos = position;
                return true;
            }
            // No pointer movement since the last event, so nothing moves.
            if (lastPos == position)
            {
                return true;
            }

            float dx = gesture.DeltaMove.x;
            float dy = gesture.DeltaMove.y;

            // Clamps each axis to plus or minus maxSpeed: dx of 25 becomes 10, dx of -25 becomes
            // -10, and dx of -3 stays -3.
            dx = Mathf.Abs(dx) > maxSpeed ? dx > 0 ? maxSpeed : -maxSpeed : dx;
            dy = Mathf.Abs(dy) > maxSpeed ? dy > 0 ? maxSpeed : -maxSpeed : dy;
            // Deltas under 0.1 are ignored. Screen x maps to Right/Left and screen y to
            // Forward/Back, and the manager always gets a positive distance with the direction.
            if (Mathf.Abs(dx) > 0.1f)
            {
                if (dx > 0)
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Right, dx);
                }
                else
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Left, -dx);
                }
            }
            if (Mathf.Abs(dy) > 0.1f)
            {
                if (dy > 0)
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Forward, dy);
                }
                else
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Back, -dy);
                }
            }

            lastPos = position;
        }
        else
        {
            GameHelper.GetPaintMgr().curSelectedItem = transform;
            GameHelper.GetPaintMgr().Select(data, gameObject, false);
            return false;
        }

        return true;
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        return true;
    }

    public override bool CallOnDragEnd()
    {
        // Resets the marker so the next drag begins with a recording step instead of a move.
        lastPos = Vector3.zero;
        return true;
    }

    public override bool CallOnTap()
    {
        DebugTool.Log("click PaintItem! sub=", data.Sub);
        // In paint or yard-paint bag mode, a tap opens the editor; mutex items get an alert
        // instead.
        if (BagUI.gNowType == BagUITypeDef.PAINT || BagUI.gNowType == BagUITypeDef.PAINT_YARD)
        {
            // The selection is taken only when empty, so tapping a second item leaves the first as
            // curSelectedItem.
            if (GameHelper.GetPaintMgr().curSelectedItem == null)
            {
                GameHelper.GetPaintMgr().curSelectedItem = transform;
            }
            // The glow child is removed before editing; committing at night adds it back.
            if (data.Sub == PaintItemSubType.YardLightGlow && this.transform.FindChild(data.sId) != null)
            {
                UnityTools.Destroy(this.transform.FindChild(data.sId).gameObject);
            }
            if (!data.IsMutexPaintItem)
            {
                GameHelper.GetPaintMgr().GotoPaintEditor(this);
            }
            else
            {
                TipMgr.i.Alert(LocalLang.CANT_SWITCH_PAINT);
            }

            return true;
        }

        // On findable items, a visitor to a home whose guard robot blocks strangers is refused
        // unless a friend of the owner, or unless the guard is overridden.
        if (data.std.paintCanFind)
        {
            if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId && !UserMgr.i.VisitData.IsGuardRobotOverrude)
            {
                if (UserMgr.i.VisitData.guardRobotType == GuardRobotType.Prevent_Stranger ||
                    UserMgr.i.VisitData.guardRobotType == GuardRobotType.Prevent_Stranger_Pick_Coin)
                {
                    if (!FrdMgr.i.ContainsFrd(UserMgr.i.curVisitUserId))
                    {
                        //无权
                        TipMgr.i.Alert(string.Empty, LocalLang.U_R_NOT_FRD_CANT_PICK_COIN, LocalLang.CONFIRM);
                        return true;
                    }
                }
            }

            //摇一摇
            ShakeItem();
            //过期
            if (data.isMy && !data.PaintIsFindFinished && data.isExpire)
            {
                // An own expired item whose find is unfinished goes only to the expiry logic;
                // nothing else runs for the tap.
                GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.BagLogic>().ItemExpire(data);
                return true;
            }

            //正在收获中
            if (data.PaintIsInFind)
            {
                // During a find, a visitor does nothing if findUserId is already set; the owner
                // continues either way.
                if (!UserMgr.i.IsMyRoom && !CommonUtils.IsEmpty(data.findUserId))
                {
                    return true;
                }
                //时间显示
                Transform timeLeftTF = this.transform.FindChild("find_time_left");
                // A countdown child means the find is timed: the tap refreshes it until it reports
                // ready, then harvests. Without a countdown, a find_finish child means ready to
                // harvest. With neither and a nonzero findId, a countdown is attached, so the next
                // tap takes the first branch.
                if (timeLeftTF != null)
                {
                    TimeLeftCtrl timeLeft = timeLeftTF.GetComponent<TimeLeftCtrl>();
                    if (!timeLeft.IsReadyToHarvest())
                    {
                        timeLeft.FreshAlpha();
                    }
                    else
                    {
                        ToHarvestPaint();
                    }
                }
                else
                {
                    Transform finishTF = this.transform.FindChild("find_finish");
                    if (finishTF != null)
                    {
                        ToHarvestPaint();
                    }
                    else if (data.findId != 0)
                    {
                        GameHelper.GetPaintMgr().AddFindTimeLeftCtrlToTf(transform, data);
                    }
                }
            }
        }
        else
        {
            //摇一摇
            ShakeItem();
            //过期
            if (data.isMy && data.isExpire)
            {
                GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.BagLogic>().ItemExpire(data);
                return true;
            }

            // Non-findable items act by subtype. A photo album with no image picks a photo, but
            // only in the player's own home. Any other album tap, outside train mode, shows the
            // album picture in a viewer. The trapeze plays only for the one id checked.
            switch ((PaintSubs)data.std.Sub)
            {
                case PaintSubs.PHOTO_ALBUM:
                    if (CommonUtils.IsEmpty(data.photoAlbumImgPath) && UserMgr.i.curVisitUserId == UserMgr.i.MyUserId)
                    {
                        GetPhoto();
                    }
                    else if (!GlobalParameters.IsTrainMode)
                    {
                        // Material slot 1 holds the album picture, the same slot OnTextureGeted
                        // writes.
                        UIParent.AddUIToLayer<PictureViewUI>(UILayerDef.TopLayer, renderer.materials[1].mainTexture, this);
                    }
                    break;
                case PaintSubs.TRAPEZE:
                    if (data.sId == "42c01001")
                    {
                        PlayTrapeze();
                    }
                    break;
            }
        }
        return true;
    }

    private void ToHarvestPaint()
    {
        //判断疲劳值是否足够
        if (UserMgr.i.IsMyRoom)
        {
            if (CommonUtils.IsEmpty(data.findUserId))
            {
                if (UserMgr.i.MyUserData.Power < 1)
                {
                    TipMgr.i.Alert(LocalLang.HINT, LocalLang.TIP_POWER_NOT_ENOUGH, LocalLang.OKBTN, new CallFunc(ShopMgr.i.OpenShopPower));
                    return;
                }
                else
                {
                    UserMgr.i.MyUserData.Power += -1;
                }
            }
        }
        else
        {
            if (!CommonUtils.IsEmpty(data.findUserId))
            {
                return;
            }

            if (UserMgr.i.MyUserData.Power < 2)
            {
                TipMgr.i.Alert(LocalLang.HINT, LocalLang.TIP_POWER_NOT_ENOUGH, LocalLang.OKBTN, new CallFunc(ShopMgr.i.OpenShopPower));
                return;
            }
            else
            {
                UserMgr.i.MyUserData.Power += -2;
            }
        }

        // Both marker children go before the harvest request. findId is then set to 0, so a later
        // tap does not attach a new countdown.
        GameHelper.GetPaintMgr().RemoveFindTimeLeftCtrlToTf(transform, data);
        GameHelper.GetPaintMgr().RemoveFindFinishTf(transform, data);
        GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.BagLogic>().HarvestPaint(data);
        data.findId = 0;
    }

    //拍照
    public void GetPhoto()
    {

        // The request targets rwPath + NextVerPaintConcatPath at the album's configured size, with
        // SelectPhotoCallBack as the callback. A web player instead opens the download server's
        // upload page with the request as Base64-encoded JSON in the URL. Other platforms pass it
        // to the native getPhoto call.
        NativeDto nativeDto = GameTool.GetDto<NativeDto>();
        nativeDto.uiCallback = SelectPhotoCallBack;
        nativeDto.uiCallbackParam = data;
        nativeDto.filePath = PrisaLin.rwPath + data.NextVerPaintConcatPath;
        nativeDto.width = data.std.photoAlbumWidth;
        nativeDto.height = data.std.photoAlbumHeight;
        nativeDto.optionText = LocalLang.OPTIONS_ALBUM_CAMERA;
        nativeDto.txtOK = LocalLang.OKBTN;
        nativeDto.txtCancel = LocalLang.CANCEL;
        nativeDto.txtReset = LocalLang.RESET;

        if (PrisaLin.IsWebPlayer)
        {
            JSONObject jsonData = nativeDto.GetSendJSONObject();
            jsonData.Add("width", nativeDto.width);
            jsonData.Add("height", nativeDto.height);
            jsonData.Add("item_id", data.sId);
            jsonData.Add("item_id", data.sId);
            jsonData.Add("idx", data.idx);
            jsonData.Add("file_path", data.NextVerPaintConcatPath);

            Application.OpenURL(YxCfgMgr.i.yxCfgData.downServer + "crop/uploadimg.php?param=" + CommonUtils.Base64Encode(jsonData.ToFileString()));
        }
        else
        {
            PrisaLin.CallNativeJSON("getPhoto", nativeDto);
        }
    }

    private void SelectPhotoCallBack(BaseDto dto)
    {
        //相机(或者图库中)返回的图片
        imgPath = dto.resposeJSON.GetRecd<string>("param");
        //本地显示图片
        BagItem item = dto.uiCallbackParam as BagItem;
        UnityTools.GetRes<Texture>(item.NextVerPaintConcatPath, item.NextVerPaintConcatPath, 0, OnTextureGeted, this.transform);

        StartCoroutine(WaittoLoad(item));
    }

    IEnumerator WaittoLoad(BagItem item)
    {
        // After 0.5 seconds, uploads imgPath under file_key with cmd 3 for the current user;
        // UploadOk runs on the network response.
        yield return new WaitForSeconds(0.5f);
        Com.Zalsafen.Game.Dto.FileDto fileDto = GameTool.GetDto<Com.Zalsafen.Game.Dto.FileDto>();
        fileDto.msg = "file";
        fileDto.cmd = "3";
        fileDto.userId = UserMgr.i.MyUserId;
        fileDto.file = item.NextVerPaintConcatPath;
        fileDto.paramObj = item;
        fileDto.netResponseCallback = UploadOk;

        GameTool.UploadFile("file_key", imgPath, fileDto);
    }

    void UploadOk(BaseDto dto)
    {
        // Works on this component's own data, not on the dto. Incrementing photoVer names a new
        // copy, rwPath + PaintConcatPath + "_" + photoVer: version 2 becomes 3 and the copy goes
        // to the _3 file, replacing any file of that name.
        Transform origin = this.transform;
        BagItem obj = data;
        obj.photoAlbumImgPath = obj.NextVerPaintConcatPath;
        if (origin == null || obj.photoAlbumImgPath == null)
            return;

        obj.photoVer++;
        string pf = PrisaLin.rwPath + obj.PaintConcatPath + "_" + obj.photoVer;
        if (System.IO.File.Exists(pf))
        {
            File.Delete(pf);
        }
        if (File.Exists(PrisaLin.rwPath + obj.NextVerPaintConcatPath))
        {
            System.IO.File.Copy(PrisaLin.rwPath + obj.NextVerPaintConcatPath, pf, true);
        }
        //刷新缓存图片, 展示photo
        obj.photoAlbumImgPath = obj.PaintConcatPath;
        // Reloads with photoVer as the version argument, so the load asks for the new version
        // instead of version 0.
        UnityTools.GetRes<Texture>(obj.PaintConcatPath, obj.PaintConcatPath, obj.photoVer, OnTextureGeted, this.transform);
    }

    void OnTextureGeted(string path, string name, object obj, object param)
    {
        // Shared load callback: param is the target transform and the texture goes to material
        // slot 1. A missing transform or fewer than two materials is logged instead of thrown.
        try
        {
            Transform go = param as Transform;
            go.renderer.materials[1].mainTexture = obj as Texture;
        }
        catch(Exception e)
        {
            DebugTool.LogError("=====================加载图片 OnTextureGeted:" + e.Message);
        }
    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        TriggerEnterOrStay(collisionInfo);
    }

    void OnTriggerStay(Collider collisionInfo)
    {
        // Stays are handled only in paint state and at most once per second. With preChkStayTime
        // at 10.0, a stay at 10.6 is skipped, and one at 11.0 runs and moves the mark to 11.0.
        if (GameHelper.GetPaintMgr() == null)
        {
            return;
        }
        if (!GameHelper.GetPaintMgr().isInPaintState)
        {
            return;
        }

        float spanTime = Time.time - preChkStayTime;
        if (spanTime < 1.0f)
        {
            return;
        }
        preChkStayTime = Time.time;

        TriggerEnterOrStay(collisionInfo);
    }

    void TriggerEnterOrStay(Collider collisionInfo)
    {
        if (data == null)
            return;

        // Wall decorations report only wall contacts.
        if (data.Sub == PaintItemSubType.Wall_Decoration)
        {
            if (collisionInfo.gameObject.CompareTag("wall"))
            {
                GameHelper.GetPaintMgr().SimpleMoveCollisionEnter(transform, collisionInfo);
            }
        }
        else if (!data.IsMutexPaintItem &&
          !collisionInfo.gameObject.CompareTag("dog") && !collisionInfo.gameObject.CompareTag("exp") && !collisionInfo.gameObject.CompareTag("gold") && !collisionInfo.gameObject.CompareTag("shit") && !collisionInfo.gameObject.CompareTag("ngui") && !collisionInfo.gameObject.CompareTag("rug"))
        {
            // Floor contact is dropped here except for rug holders, tables, sofas, air
            // conditioners and the crown, which report it like any other contact.
            if (collisionInfo.gameObject.CompareTag("floor") && data.Sub != PaintItemSubType.Rug_Holder && data.Sub != PaintItemSubType.Table && data.Sub != PaintItemSubType.Sofa && data.Sub != PaintItemSubType.Air_conditioner && data.Sub != PaintItemSubType.ImperialCrown && data.Sub != PaintItemSubType.AirconditionOut)
            {
            }
            else
            {
                GameHelper.GetPaintMgr().SimpleMoveCollisionEnter(transform, collisionInfo);
            }
        }
    }

    void OnTriggerExit(Collider collisionInfo)
    {
        // Applies the same wall and floor filtering as on entry, but with no mutex check and no
        // tag exclusions, so exits from the other tagged colliders are reported too.
        if (data.Sub == PaintItemSubType.Wall_Decoration)
        {
            if (collisionInfo.gameObject.CompareTag("wall"))
            {
                GameHelper.GetPaintMgr().SimpleMoveCollisionExit(transform, collisionInfo);
            }
        }
        else
        {
            if (collisionInfo.gameObject.CompareTag("floor") && data.Sub != PaintItemSubType.Rug_Holder && data.Sub != PaintItemSubType.Table && data.Sub != PaintItemSubType.Sofa && data.Sub != PaintItemSubType.Air_conditioner && data.Sub != PaintItemSubType.ImperialCrown && data.Sub != PaintItemSubType.AirconditionOut)
            {
            }
            else
            {
                GameHelper.GetPaintMgr().SimpleMoveCollisionExit(transform, collisionInfo);
            }
        }
    }

    /// <summary>
    /// 摇一摇
    /// </summary>
    public void ShakeItem()
    {
        // Items with no shake type do nothing; others are shaken by the item manager using the
        // template id.
        PaintItemShakeType shakeType = data.ItemShakeType;
        if (shakeType == PaintItemShakeType.None)
        {
            return;
        }
        
        ItemManager.ShakeItem(transform, data.std.sId);
    }

    public bool IsUsed
    {
        // True from PlayTrapeze until PlayTrapezeReset.
        get { return petAI != null; }
    }

    /// <summary>
    /// 玩宠物
    /// </summary>
    private void PlayTrapeze()
    {
        // Refuses if this trapeze is busy or the current pet already plays in the yard. Otherwise
        // it clears leftovers first, then binds the current pet and a new toy AI and starts the
        // play.
        if (IsUsed)
        {
            return;
        }

        if (PetAICtrl.i.CurrPetAI.IsPlayInYard)
        {
            //玩偶宠物已经被使用（不能抢）
            return;
        }

        PlayTrapezeReset();

        petAI = PetAICtrl.i.CurrPetAI;
        yardToyAI = new YardToyBaseAI();

        yardToyAI.StartPlay(petAI, this);
        // The play counts its swings on PlayBallUI, against the player's best.
        PlayBallUI.OpenUI();
    }

    /// <summary>
    /// 回收工作
    /// </summary>
    public void PlayTrapezeReset()
    {
        // The true argument stops tweens on children too, which ends the pingpong swing. The swing
        // is then leveled and the pet, AI and count are dropped.
        iTween.Stop(this.gameObject, true);

        Transform swingObj = this.transform.FindChild("trapeze_swing");
        if (swingObj != null)
        {
            swingObj.localEulerAngles = Vector3.zero;
        }

        yardToyAI = null;
        petAI = null;
        swingCount = 0;
    }

    public void OnJumpComplete(object param)
    {
        JumpCallBack();
    }

    private void JumpCallBack()
    {
        // Idles the pet and levels its pitch and roll, then tweens its rotation over 0.3 seconds
        // toward the trapeze's and hands off to CallToSwing.
        NAIUtils.SetState(petAI, "humer", "zl_idle", null, null);
        Vector3 vec = petAI.transform.localEulerAngles;
        vec.x = 0;
        vec.z = 0;
        petAI.transform.localEulerAngles = vec;

        Vector3 selfVec = transform.eulerAngles;
        // Both yaw values end above 360, at most 720: a yaw of 30 becomes 390, and 0 becomes 720.
        while (selfVec.y >= 360) { selfVec.y -= 360; }
        while (selfVec.y <= 360) { selfVec.y += 360; }
        while (vec.y >= 360) { vec.y -= 360; }
        while (vec.y <= 360) { vec.y += 360; }

        YXTweenTool.SetTweenRotation(petAI.gameObject, 0, 0.3f, vec, selfVec, UITweener.Method.EaseInOut, CallToSwing);
    }

    private void CallToSwing()
    {
        Transform swingObj = this.transform.FindChild("trapeze_swing");
        if (swingObj == null)
        {
            return;
        }

        // The pet becomes a child of the swing so it rides along. The swing tilts to 15 and then
        // pingpongs to -15 with 0.5-second legs. Each completed leg sends SwingComplelte to this
        // object with the swing object.
        petAI.transform.parent = swingObj;
        swingObj.localEulerAngles = new Vector3(15, 0, 0);
        Hashtable numberArgs = new Hashtable();
        numberArgs.Add("name", "swing");
        numberArgs.Add("rotation", new Vector3(-15f, 0f, 0f));
        numberArgs.Add("islocal", true);
        numberArgs.Add("time", 0.5f);
        numberArgs.Add("easetype", iTween.EaseType.linear);
        numberArgs.Add("looptype", iTween.LoopType.pingPong);
        numberArgs.Add("oncomplete", "SwingComplelte");
        numberArgs.Add("oncompleteparams", swingObj.gameObject);
        numberArgs.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(swingObj.gameObject, numberArgs);
    }

    public void SwingComplelte(object param)
    {
        // The best shown is the larger of this count and the stored maximum. At maxSwingCount (8),
        // the pet returns under the pet controller, the toy AI is told, and the swing is rotated
        // back to level.
        swingCount = swingCount + 1;
        PlayBallUI.i.UpdateBallCount(swingCount, Mathf.Max(swingCount, UserMgr.i.MyUserData.MaxBallPlayCount));
        if (swingCount >= maxSwingCount)
        {
            petAI.transform.parent = PetAICtrl.i.transform;

            if (yardToyAI != null)
            {
                yardToyAI.CallToSwingComplelte();
            }

            Hashtable numberArgs = new Hashtable();
            numberArgs.Add("rotation", Vector3.zero);
            numberArgs.Add("islocal", true);
            numberArgs.Add("time", 0.5f);
            numberArgs.Add("easetype", iTween.EaseType.linear);
            GameObject swingObj = (GameObject)param;
            iTween.RotateTo(swingObj, numberArgs);
        }
    }

    public void OnFallComplete(object param)
    {
        // Levels the pet's pitch and roll after the fall.
        Vector3 vec = petAI.transform.localEulerAngles;
        vec.x = 0;
        vec.z = 0;
        petAI.transform.localEulerAngles = vec;

        // The play is told to the server (the pet's mood, the best count) before the toy AI's end
        // resets the pet and the count.
        PetCareMgr.i.SendPetPlayMsg(petAI.mPetData, data, swingCount);
        PlayBallUI.i.CloseUI();

        if (yardToyAI != null)
        {
            yardToyAI.EndAI();
        }

        PlayTrapezeReset();
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Destroy()
    {
        // If the one checked trapeze item is destroyed while in use, the pet's yard play is
        // stopped.
        if (data.sId == "42c01001" && IsUsed)
        {
            petAI.StopPlayInYard();
        }
    }
}
