/*
 * Flies a picked-up coin toward a fixed screen point. Once it is within 50 units it shows an
 * experience effect near MainUI's user anchor, queues a travel notice with the given text and
 * icon, plays a coin sound and destroys itself. Nothing moves until PickUp is called.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;

public class TravelCoinPicked : MonoBehaviour
{

    bool isMove = false;
    string path;
    Vector3 targetPos = new Vector3(-480, 750, -100);
    Vector3 speed = Vector3.zero;

    string noticeTxt = string.Empty;

	public void PickUp(string text, string iconPath)
    {
        isMove = true;

        // Resolution adaption
        targetPos = targetPos * (Constants.screenHeight / 768f);
        // The reference point is scaled by screenHeight / 768 and then mapped through the UI
        // camera; at a height of 1536 it becomes (-960, 1500, -200) before conversion.
        targetPos = TravelMapScene.i.uiCam.camera.ScreenToWorldPoint(targetPos);

        // The whole offset is used as the velocity, so moving speed * deltaTime each frame covers
        // it in about one second.
        speed = targetPos - this.transform.position;
        noticeTxt = text;
        path = iconPath;
    }

	// Update is called once per frame
	void Update () {
        if (isMove)
        {
            this.transform.Translate(speed * Time.deltaTime * 1f, Space.World);

            if (Vector3.Distance(targetPos, this.transform.position) <= 50)
            {
                Transform anchor = UIParent.GetUI<MainUI>().objUserUI.transform.FindChild("UserAncher");
                Vector3 enPos = anchor.transform.localPosition;
                enPos.x += 120;
                enPos.y -= 120;
                // Adds a random offset between -30 and 30 on x and -10 and 10 on y, which spreads
                // effects from several coins.
                enPos.x += CommonUtils.GetRandomInt(-30, 30);
                enPos.y += CommonUtils.GetRandomInt(-10, 10);
                enPos.z = 0;
                // 刷新临时属性
                ExpEffectUI.i.ShowExpEffect(enPos);
                TravelNoticeUI.Note(noticeTxt, path);

                isMove = false;

                AudioFactory.i.PlaySound("Audio/Sound/coin_1", false);
                Destroy(this.gameObject);
            }
        }

	}

}
