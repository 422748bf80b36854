/*
 * Plays the pickup of a souvenir. PickUp turns a fixed screen point into a world target through
 * the scene's UI camera, adds a rotating halo texture behind the souvenir and starts a short wait.
 * After the wait, Update moves the object toward the target while shrinking it. On arrival it
 * flashes the main screen's handbook sprite, shows a notice, plays a sound, reports a bag count to
 * achievements and destroys the object.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Const;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class TravelPickedSouvenir : MonoBehaviour
{
    private bool isMove;

    private StdItem m_stdItem;

    UITexture oldTt;
    UITexture newTt;

    private Vector3 targetPos = new Vector3(0, 0, -100);
    private Vector3 speed = Vector3.zero;

    private string ICON_PATH = "Texture/TravelSceneTt/TravelIcon/blinkBg";

    public void PickUp(StdItem stdItem)
    {
        Vector3 petTransLocalPosition = TravelMapScene.i.petTrans.localPosition;
        
        // Scales the target for a 768-high reference screen, e.g. 1536 high doubles the z of -100
        // to -200.
        targetPos = targetPos*(Constants.screenHeight/768f);

        targetPos = TravelMapScene.i.uiCam.camera.ScreenToWorldPoint(targetPos);

        // speed is the whole offset, so moving by speed times deltaTime covers it in about one
        // second.
        speed = targetPos - transform.position;

        m_stdItem = stdItem;

        oldTt = transform.GetComponent<UITexture>();

        newTt = NGUITools.AddChild<UITexture>(gameObject);
        UnityTools.GetRes<Texture>(ICON_PATH, "icon", UnityTools.TextureCallBack, newTt);
        newTt.gameObject.AddComponent<RotateAllAround>();
        Vector3 oldLocalPosition = oldTt.transform.localPosition;
        // The halo sits half the souvenir's width above the local origin and 5 depth below it, so
        // it draws behind.
        newTt.transform.localPosition = new Vector3(0, oldTt.width / 2, 0);
        newTt.depth = oldTt.depth - 5;
        newTt.width = 256;
        newTt.height = 256;

        StartCoroutine(WaitForServalTime());
    }

    private System.Collections.IEnumerator WaitForServalTime()
    {
        yield return new WaitForSeconds(.5f);

        // A TweenPosition left on the object is removed so it does not also move the object during
        // the flight.
        TweenPosition tween = transform.GetComponent<TweenPosition>();
        if (null != tween)
        {
            Destroy(tween);
        }

        // These depths keep the souvenir one step above its halo.
        oldTt.depth = 2100;
        newTt.depth = 2099;

        isMove = true;
    }

    void Update()
    {
        if (isMove)
        {
            transform.Translate(speed * Time.deltaTime * 1, Space.World);

            Vector3 scale = transform.localScale;
            // Each axis shrinks by 1 per second and is clamped to 0..1, so a scale of 1 reaches 0
            // in about a second.
            Vector3 targetScale = new Vector3(Mathf.Clamp01(scale.x - 1 * Time.deltaTime),
                Mathf.Clamp01(scale.y - 1 * Time.deltaTime), Mathf.Clamp01(scale.z - 1 * Time.deltaTime));
            transform.localScale = targetScale;

            // The souvenir counts as arrived within 5 world units of the target.
            if (Vector3.Distance(targetPos, transform.position) <= 5)
            {
                TravelMainUI.i.ShowHandBookBlink();

                TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, m_stdItem.name), GameTool.GetIcon(m_stdItem.iconId));

                isMove = false;

                AudioFactory.i.PlaySound("Audio/Sound/souvenir", false);

                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_GET_SOUVENIR_NUM, this.GetDiffSouvenirNum(), false);

                Destroy(this.gameObject);
            }
        }
    }

    
    private int GetDiffSouvenirNum()
    {
        // Counts the bag entries of type 3 for the current user, not their quantities; a null list
        // counts as 0.
        List<BagItem> bagItemLt =  BagMgr.i.GetItemsByType(UserMgr.i.strMyUserId, 3);
        if (null == bagItemLt)
            return 0;

        return bagItemLt.Count;
    }
}
