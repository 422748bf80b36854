/*
 * Shows a progress bar over a pregnant pet and, once its countdown reaches zero, a birth button
 * that sends a birth request through InterLogic. Open checks the pet's state and attaches the
 * prefab to the pet. Start then runs init, which either shows the button right away or starts a
 * one-minute coroutine that counts babyTime down and refreshes the bar. Clicking the button asks
 * for confirmation and sends the request. FreshUI handles the reply: on failure it restores the
 * ready view, and on success it closes itself and shows the new baby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;

public class Birth : YxBaseUI
{

    /// <summary>
    /// Vertical offsets for the follow anchor: ShowToBirth raises it to 110 for the birth button,
    /// and the countdown view uses 70.
    /// </summary>
    private const float OFFY_TOBIRTH = 110f;
    private const float OFFY_NORMAL = 70f;

    public UIProgressBar progressBar;
    private NNPetAI tarNai;        //目标AI
    public Transform parent;      //父亲物件
    public Transform tfToBirth;      //生宝宝

    public GameObject goFollow;//需要跟踪的物件

    private UIFollowTarget uiFollow;

    public static void Open(NNPetAI tarNai)
    {
        if (tarNai == null)
        {
            return;
        }

        PetData petData = tarNai.mPetData;

        DebugTool.LogError("=========================================生育:" + petData.m_IsSick + ", sickSleepMinute:" + petData.sickSleepMinute + petData + ", sickTime:" + petData.sickSleepTime);
        // A sick pet whose sickSleepMinute lies in 0..59 gets the sickness UI instead; the birth
        // UI stays closed only when SickUI.Open reports that it opened.
        if (petData.m_IsSick && petData.sickSleepMinute >= 0 && petData.sickSleepMinute < 60)
        {
            if (SickUI.Open(tarNai))
            {
                return;
            }
        }

        if (!petData.IsConceive)
        {
            return;
        }
        // The birth UI is attached only in the two lobby locations.
        if (GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.Lobby2)
        {
            return;
        }

        GameObject birthPrefab = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("Birth"), true);
        birthPrefab.transform.localPosition = Vector3.zero;
        birthPrefab.transform.parent = GlobalParameters.Instance.itemToFollow;
        birthPrefab.name = GetName(petData);
        // tarNai must be set here, before Unity calls Start, because init reads it straight away.
        birthPrefab.GetComponent<Birth>().tarNai = tarNai;
        tarNai.AddFollowItem(birthPrefab);
    }

    private void Start()
    {

        FreshLanguage();
        init();
    }


    private void init()
    {
        uiFollow = UIFollowTarget.AddToPetHead(tarNai, goFollow, 0, OFFY_NORMAL);
        // Pets smaller than 0.6 get the UI at a floor scale of 0.6; larger pets pass their own
        // scale through.
        if (tarNai.transform.localScale.x < 0.6f)
        {
            parent.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        else
        {
            parent.localScale = tarNai.transform.localScale;
        }


        InitTxt();

        //如果已经到时间了
        if (tarNai.mPetData.babyTime == 0)
        {
            ShowToBirth();
        }
        else
        {
			GameTool.SetActive(tfToBirth.gameObject, false);
			GameTool.SetActive(progressBar.gameObject, true);
            uiFollow.offY = OFFY_NORMAL;
            // The countdown coroutine is started only here, so a pet that is already due never
            // ticks.
            StartCoroutine(Call1Min());
        }
    }


    private void InitTxt()
    {
        FreshProgressBar();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
    }

    //刷新进度条
    void FreshProgressBar()
    {
        // Fraction of the countdown that has passed: babyTime 4320 gives 0, 2160 gives 0.5 and 0
        // gives a full bar.
        progressBar.value = (4320 - tarNai.mPetData.babyTime) * 1f / 4320f;
    }

    public void OnClickBaby()
    {
        // Clicks do nothing while the countdown is still running, or after ToBirth has moved
        // babyTime away from zero.
        if (tarNai.mPetData.babyTime == 0)
        {
            //确认孵蛋
            //如果自己孵蛋的话，那么配偶可能就会在外头套圈圈什么的，所以孵蛋需要组队才行
            if (tarNai.mPetData.userId == UserMgr.i.MyUserId ||
                (tarNai.mPetData.partner != null && UserMgr.i.MyUserData.ContainsMyPet(tarNai.mPetData.partner.m_PetId))
                )
            {
                // Reached when the pet belongs to the current user or its partner is one of the
                // user's own pets; anyone else gets the LACK_TO_BIRTH_POWER alert.
                TipMgr.i.Confirm (LocalLang.READY_TO_BIRTH, ToBirth, tarNai.mPetData);
            }
            else
            {
                TipMgr.i.Alert (LocalLang.LACK_TO_BIRTH_POWER);
            }
        }
    }

    private void ToBirth(object param)
    {
        InterDto dto = GameTool.GetDto<InterDto>();
        dto.petId = tarNai.mPetData.m_PetId;
        // FreshUI receives the reply to this request.
        dto.uiCallback = FreshUI;

        // Set far from zero before the request so repeated clicks cannot start another birth while
        // it is pending; a failure restores zero and reruns init.
        tarNai.mPetData.babyTime = 100000;
        this.GetLogic<InterLogic>().BirthBaby(dto);
    }

    IEnumerator Call1Min()
    {
        yield return new WaitForSeconds(60f);

        //如果此时没有饥渴或生病
        if (tarNai.mPetData.m_eat.mValue > 0 &&
            tarNai.mPetData.m_drink.mValue > 0 &&
            !tarNai.mPetData.m_IsSick)
        {
            // A minute counts only when the pet has food and water left and is not sick; otherwise
            // the bar stalls.
            tarNai.mPetData.babyTime--;
            InitTxt();
        }


        // The coroutine restarts itself each minute until babyTime reaches zero, then switches to
        // the birth button.
        if (tarNai.mPetData.babyTime > 0)
        {
            StartCoroutine(Call1Min());
        }
        else
        {
            //打开UI
            ShowToBirth();
        }
    }

    private void ShowToBirth()
    {
        uiFollow.offY = OFFY_TOBIRTH;
        GameTool.SetActive(tfToBirth.gameObject, true);
        GameTool.SetActive(progressBar.gameObject, false);
    }


    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsFail)
        {
            // retType 3 gets the NO_LOVER_NO_BIRTH notice; every other failure shows the generic
            // one.
            if (dto.retType == 3)
            {
                NoticeUI.INote(LocalLang.NO_LOVER_NO_BIRTH);
            }
            else
            {
                NoticeUI.INote(LocalLang.BIRTH_FAIL);
            }

            // Putting babyTime back to zero and rerunning init shows the birth button again, so
            // the user can retry.
            tarNai.mPetData.babyTime = 0;
            init();
        }
        else if (dto.IsSuccess)
        {
            OnClose();
			var hash = dto.GetRecd<Hashtable>("baby_data");
			// Without baby_data in the reply, the baby is fetched separately through BabyLogic
			// instead of opening the selection UI.
			if (hash == null)
			{
				this.GetLogic<BabyLogic>().GetBaby();
				return;
			}
			SelectPetUI.OpenUI(BabyMgr.i.ParseBabyData(hash));
        }
    }

    void OnClose()
    {
        // Detaches from the pet's follow list before hiding, undoing the AddFollowItem call in
        // Open.
        tarNai.RemoveFollowItem(gameObject);
		GameTool.SetActive(gameObject, false);
		GameTool.Destroy(this);
    }

    public static string GetName(PetData petData)
    {
        // Open gives the prefab this name, so each pet key maps to exactly one name, such as
        // birth_ followed by the key.
        return "birth_"+petData.PetKey;
    }
}
