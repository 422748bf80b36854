/*
 * Plays the pickup of an ordinary item. PickUp shakes the object with ItemManager, and 0.6 seconds
 * later the coroutine shows a notice with the item's name and icon, plays a coin sound and
 * destroys the object.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;

/// <summary>
/// 普通飞书物品
/// </summary>
public class TravelPickedNormalGoods : MonoBehaviour
{
    private bool isMove;

    private StdItem m_stdItem;

    private Vector3 targetPos = new Vector3(0, 0, -1000);
    private Vector3 speed = Vector3.zero;

    public void PickUp(StdItem stdItem)
    {
        speed = targetPos - transform.position;

        ItemManager.ShakeItem(transform, PaintItemShakeType.Big);

        m_stdItem = stdItem;

        StartCoroutine(WaitForShakeDone());
    }

    private System.Collections.IEnumerator WaitForShakeDone()
    {
        yield return new WaitForSeconds(.6f);

        isMove = true;

        // A null item skips the notice and sound, but the object is still destroyed.
        if (m_stdItem != null)
        {
            TravelNoticeUI.Note(Com.Zalsafen.Common.Tool.CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, m_stdItem.name), Com.Zalsafen.Game.Tool.GameTool.GetIcon(m_stdItem.iconId));
            AudioFactory.i.PlaySound("Audio/Sound/coin_1", false);
        }

        Destroy(this.gameObject);
    }

    void Start()
    {

    }
}
