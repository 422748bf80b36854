/*
 * Controls one sub-button under an InterMenu: it holds the pet pair and the XML entry for its
 * index and shows itself as locked or active from the relation level. Reset hides it at its parent
 * origin. PlayTweenPoisiton slides it index + 1 points along InterUI.i.points, starting at its
 * menu's type, in 0.2 s steps chained through a finish callback. When the chain ends it reports to
 * InterMenu's shared counter and hides itself after a reverse pass.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class InterSubMenu : YxBaseUI
{
    public int type = 0;
    public int index = 0;

    private InterXmlData xmlData;

    private InterData interData;
    private YxDisabledButton yxDisableButton;

    private bool isForward;
    private int TotalCount;
    private int curCount;

    void Awake()
    {
        yxDisableButton = GetComponent<YxDisabledButton>();
    }

    public void Reset()
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        // Disables the tween before snapping to zero, so an unfinished animation cannot pull the
        // button back out.
        tween.enabled = false;

        transform.localPosition = Vector3.zero;
        GameTool.SetActive(gameObject, false);
    }

    public void init(InterData interData, InterXmlData xmlData)
    {
        this.xmlData = xmlData;
        this.interData = interData;
    }
    public void Fresh()
    {
        if (yxDisableButton != null)
        {
            int index = InterMgr.i.GetRealRelationIndex(interData);
            // Locked when the real relation index is below the entry's required level, the same
            // rule DoSomething uses for its alert.
            if (index < xmlData.lvl)
            {
                yxDisableButton.OnNoClickable();

                // Keeps the collider enabled after greying the button, so the locked button can
                // still receive clicks.
                BoxCollider collider=GetComponent<BoxCollider>();
                if (collider != null)
                {
                    collider.enabled = true;
                }
            }
            else
            {
                yxDisableButton.Actived();
            }
        }
    }

    public InterXmlData GetInterXmlData()
    {
        return xmlData;
    }

    public void PlayTweenPoisiton(bool isForward)
    {
        // A button at index n moves n + 1 points, one more than the button before it, so the row
        // fans out with each button one slot further along.
        TotalCount = this.index + 1;
        this.curCount = 0;

        this.isForward = isForward;

        DebugTool.LogError("===================================== subMenu type:" + type +
                ", index:" + this.index +
            ", curCount:" + this.curCount + ", TotalCount:" + TotalCount + ", isForward:" + isForward);
        StartPlayTweenPosition();
    }

    private void StartPlayTweenPosition()
    {
        TweenPosition tween = GetComponent<TweenPosition>();

        int index = 0;
        if (isForward)
        {
            // Forward starts at the point matching the menu's type; for example, with type 1 and
            // index 2, the steps go 1→2, 2→3 and 3→4.
            index = this.type + this.curCount;
            tween.from = InterUI.i.points[index];
            tween.to = InterUI.i.points[index + 1];
        }
        else
        {
            // Reverse starts at type + index + 1 and walks back, so the same button goes 4→3, 3→2
            // and 2→1, retracing the forward path exactly.
            index = this.type + this.index + 1 - this.curCount;
            tween.from = InterUI.i.points[index];
            tween.to = InterUI.i.points[index - 1];
        }


        DebugTool.LogError("===================================== StartPlayTweenPosition type:" + type +
        ", index:" + this.index +
        ", curCount:" + this.curCount + ", TotalCount:" + TotalCount + ", isForward:" + isForward + ", position:" + index);
        YXTweenTool.SetTweenPosition(gameObject, 0.2f, tween.from, tween.to, new EventDelegate.Callback(CallBackOnFinish));
    }

    private void CallBackOnFinish()
    {
        curCount++;
        DebugTool.LogError("===================================== submenu 结束 type:" + type + ", isForward:" + isForward + ", curCount:" + curCount +
                ", index:" + this.index);
        if (curCount == TotalCount)
        {
            // Reports to the shared counter before hiding, so the count includes this chain
            // whichever direction it played.
            InterMenu.CallBackFinishTotalTweenPosition();

            if (!isForward)
            {
                // Only a collapse hides the button; after expanding it stays visible at its end
                // point.
                GameTool.SetActive(gameObject, false);
            }
        }
        else
        {
            StartPlayTweenPosition();
        }
    }
}
