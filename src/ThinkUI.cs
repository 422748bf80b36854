/*
 * Shows a thought bubble above a pet. Open filters out pets, locations and training-mode types
 * that get no bubble, and stores the type and lifetime in static fields. It then either creates a
 * bubble for the pet or reinitializes the existing one. Init attaches the bubble to the pet's
 * head, picks a sprite or animation for the type and restarts the fade-out timer; for a new bubble
 * it runs from Start. OnClose unlinks the bubble from the pet and destroys the component.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 宠物头顶的思考
/// </summary>
public class ThinkUI : YxBaseUI
{
    public UISprite sprThink;

    public GameObject sprAnim;

    /// <summary>
    /// Shared by every bubble, so the values from the most recent Open are what the next Init
    /// reads.
    /// </summary>
    public static ThinkType type;

    static bool isToReplace = false;

    static public float waitTime = 0;

    NNPetAI petAI;

    public TweenAlpha tweenAlpha;

    public GameObject goFollow;

    void Awake()
    {
        tweenAlpha.enabled = false;

        sprAnim.SetActive(false);
    }

    /// <summary>
    /// 打开宠物头顶的思考气泡
    /// </summary>
    /// <param name="thinType">Think type 要表达怎样的思考</param>
    /// <param name="tfParent">父节点</param>
    static public void Open(ThinkType thinType, NNPetAI tfParent, float waitToDestroy = 3f)
    {
        if (tfParent == null)
            return;
        if (tfParent.GiftDog)
            return;

        if (GlobalParameters.CurLocation == Location.CharmShowTime || GlobalParameters.CurLocation == Location.Race ||
            GlobalParameters.CurLocation == Location.BroadJump || GlobalParameters.CurLocation == Location.BathRoom
            || GlobalParameters.CurLocation == Location.Beauty)
            return;
        // In training mode, only Perplex and QuestionMark bubbles are shown.
        if (GlobalParameters.IsTrainMode && thinType != ThinkType.Perplex && thinType != ThinkType.QuestionMark) return;

        type = thinType;

        waitTime = waitToDestroy;

        ThinkUI thinkUI = tfParent.thinkUI;

        // A pet without a bubble gets one loaded from the ThinkUI prefab path and recorded on the
        // pet as its follow item. Start later runs Init, after petAI has been assigned below.
        if (thinkUI == null)
        {

            GameObject goPrefab = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("ThinkUI"),true);

            goPrefab.transform.parent = GlobalParameters.Instance.itemToFollow;

            goPrefab.transform.localPosition = Vector3.zero;

            goPrefab.transform.eulerAngles = Vector3.zero;

            goPrefab.name = "ThinkUI";

            tfParent.thinkUI = goPrefab.GetComponent<ThinkUI>();

            tfParent.AddFollowItem(goPrefab);

            thinkUI = tfParent.thinkUI;

        }
        else
        {
            isToReplace = true;

            // An existing bubble is redrawn at once with the new type, and its timer is restarted.
            thinkUI.Init();
        }

        thinkUI.petAI = tfParent;

    }


    void Start()
    {
        Init();
    }

    void Init()
    {

        UIFollowTarget.AddToPetHead(petAI, goFollow, 120f, 150f);
       
        sprAnim.SetActive(false);

        // Types not listed here keep the previous sprite name.
        switch(type)
        {
            case ThinkType.Food:

                sprThink.spriteName = "food";

                break;

            case ThinkType.Perplex:

                // Perplex shows an animation instead of a sprite. The animation is switched off
                // above before each type is applied.
                sprThink.spriteName = string.Empty;

                sprAnim.SetActive(true);

                break;

            case ThinkType.QuestionMark:

                sprThink.spriteName = "question";

                break;

            case ThinkType.Sick:

                sprThink.spriteName = "sick";

                break;

            case ThinkType.Water:

                sprThink.spriteName = "water";

                break;

            case ThinkType.Bath:

                sprThink.spriteName = "bath";

                break;

            case ThinkType.Joy:

                sprThink.spriteName = "joy";

                break;

            case ThinkType.Unhappy:

                sprThink.spriteName = "unhappy";

                break;

            case ThinkType.Angry:

                sprThink.spriteName = "angry";

                break;

            case ThinkType.Know:

                sprThink.spriteName = "know";

                break;
        }

        // Stopping by name first means repeated Open calls on one pet restart the countdown
        // instead of running several timers. With the default 3 seconds, the fade starts 3 seconds
        // after the last call.
        base.StopCoroutine("WaitToDestroy");

        StartCoroutine("WaitToDestroy", waitTime);

    }

    /// <summary>
    /// 倒数尾声
    /// </summary>
    IEnumerator WaitToDestroy(float time)
    {
        yield return new WaitForSeconds(time);

        tweenAlpha.PlayForward();

    }



    public void OnClose()
    {
        // Clearing the pet's reference means the next Open for that pet builds a new bubble.
        if (petAI != null)
        {
            petAI.RemoveFollowItem(gameObject);

            petAI.thinkUI = null;

            petAI = null;
        }

        GameTool.SetActive(gameObject, false);

        GameTool.Destroy(this);
    }
    

	void Update () {

    }
}
