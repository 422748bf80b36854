/*
 * Plays a short burst of star sprites. MoveAnim puts every sprite back at the local origin, picks
 * one random destination per sprite and starts a 0.5 second timer. Update then drifts each sprite
 * along its destination's direction until the timer runs out, and then hides all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

public class ExpEffectConductor : MonoBehaviour
{
    public GameObject starParent;
    bool isStart = false;

    public List<UISprite> sprList = new List<UISprite>();

    List<Vector2> destPosList = new List<Vector2>();
    float timer = 0.5f;

    public void MoveAnim()
    {
        isStart = false;
        SetAllStarsState(false);
        InitDestPos();
        SetAllStarsState(true);
        ResetTimer();
        isStart = true;
    }

    void InitDestPos()
    {
        destPosList.Clear();
        for (int i = 0; i < sprList.Count; i++) {
            // x is drawn between -width/2 and width, and y between -height/2 and height. The list
            // holds one entry per sprite, so sprList must not grow while the effect runs.
            Vector2 destPos = new Vector2(CommonUtils.GetRandom(-Screen.width / 2f, (float)Screen.width),CommonUtils.GetRandom(-Screen.height / 2f, (float)Screen.height));
            destPosList.Add(destPos);
        }
    }

    public void SetAllStarsState(bool isShow)
    {
        var cnt = sprList.Count;
        for (int i = 0; i < cnt; i++)
        {
            sprList[i].gameObject.SetActive(isShow);
            if(isShow)
                sprList[i].transform.localPosition = Vector3.zero;
        }
    }

    public void ResetTimer()
    {
        timer = 0.5f;
    }

    void Update()
    {
        if (isStart)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                SetAllStarsState(false);
                isStart = false;
            }
            var cnt = sprList.Count;
            for (int i = 0; i < cnt; i++)
            {
                // Speed scales with the destination: x = 512 moves 512/1024*6 = 3 units per
                // second, about 1.5 units over the 0.5 second run.
                sprList[i].transform.Translate(new Vector3(destPosList[i].x / 1024f, destPosList[i].y / 768f, 0f) * Time.deltaTime * 6);
            }
        }
    }
}
