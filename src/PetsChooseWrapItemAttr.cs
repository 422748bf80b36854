/*
 * Drives a pet picker. Start prepares the AI area for selection, and after the first frame's end
 * Fresh spawns the model for the current entry of a fixed list of seven types and fills the name
 * and description labels. The arrows step the index with wrap-around, rebuild the pet and start a
 * four-stage drop of the name board in Update. Adopting hands the shared data, whose type Fresh
 * keeps in step with the index, to the assigned callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class PetsChooseWrapItemAttr:YxBaseUI {

    #region [UI 控件]

    public UILabel labelName;
    public UILabel labelAdopt;
    public UILabel lbDesc;
    public Transform petsParent;
    public Transform petsItem;
    public GameObject leftArrow;
    public GameObject rightArrow;
    #endregion

	#region [数据 及 字段]
	public PetsChooseItemData data;
    public CallFunc call;

    /// <summary>
    /// Pet type ids offered in order, indexed by curSel.
    /// </summary>
    private int[] petsIdArr = new int[] { 1, 2, 3, 4, 10, 11,17 };
    private int curSel=0;
    #endregion
	
	#region [MonoBehaviour]
    public NNPetAI ai;
    public GameObject rotatePet;



	void Awake () {
        data = new PetsChooseItemData();
        // petsParent becomes the AI container, so Fresh clears every child of that container, not
        // only pets made here.
        petsParent = PetAICtrl.i.transform;
	}

    private void Fresh()
    {
        data.type = petsIdArr[curSel];
        //销毁之前的
        for (int i = 0; i < petsParent.childCount; i++)
        {
            UnityTools.Destroy(petsParent.GetChild(i).gameObject);
        }
        Transform parent = PetAICtrl.i.transform;
        // The new pet goes under the same container at a fixed pose and scale 1.5. Its AI is kept
        // for OnSelected.
        GameObject petObj = PetFactory.GeneratePetByType(data.type, parent, true);
        petObj.transform.localPosition = new Vector3(-74, 0, -1090);
        petObj.transform.localEulerAngles = new Vector3(0, 45, 0);
        petObj.transform.localScale = Vector3.one *1.5f;
        ai = petObj.GetComponent<NNPetAI>();
        ai.SetAI("select",true);

        rotatePet = petObj;

		#region Des
        PetTypeData d = PetTypeCfgMgr.i.GetDataById(data.type);
        StdItem s = ItemMgr.i.GetStdItem(d.m_ItemId);

        labelName.text = s.name;

        lbDesc.text = s.des;

        labelAdopt.text = LocalLang.ADOPT;

        lbDesc.GetComponent<TypewriterEffect>().ResetToBeginning();
		#endregion
    }
    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(labelAdopt, labelName, lbDesc);
            
    }

    /// <summary>
    /// 选中时的动作
    /// </summary>
    public void OnSelected()
    {
        ai.DoSelectedAction();
    }

    /// <summary>
    /// 领养
    /// </summary>
    public void OnClickAdopt()
    {

        // Without an assigned callback, adopting does nothing.
        if (this.call != null)
        {
            this.call(data);
        }
    }

    void FreshDes()
    {
		#region Des
        PetTypeData d = PetTypeCfgMgr.i.GetDataById(data.type);
        StdItem s = ItemMgr.i.GetStdItem(d.m_ItemId);

        labelName.text = s.name;

        lbDesc.text = s.des;

        labelAdopt.text = LocalLang.ADOPT;

        lbDesc.GetComponent<TypewriterEffect>().ResetToBeginning();
		#endregion
    }

    void CheckArrow()
    {
        // Both arrows are shown first, then left is hidden at the first entry and right at the
        // last.
        GameTool.SetActive(true, leftArrow, rightArrow);

        if (curSel == 0)
        {
            GameTool.SetActive(false, leftArrow);
        }
        if (curSel == petsIdArr.Length - 1)
        {
            GameTool.SetActive(false, rightArrow);
        }
    }

    public void OnClickLeftArrow()
    {
        // Wraps around, for example from 0 through -1 to 6.
        this.curSel--;

        if (this.curSel < 0)
        {
            this.curSel = petsIdArr.Length - 1;
        }

        AddEffectToTheNameBoard();
    }

    public void OnClickRightArrow()
    {
        this.curSel++;

        if (this.curSel >= petsIdArr.Length)
        {
            this.curSel = 0;
        }

        AddEffectToTheNameBoard();
    }

    void Start()
    {
        PetAICtrl.i.InitAI(AILocation.SelectPet, true);
        FreshLanguage();
        this.StartCoroutine(WaitToFresh());
    }

    IEnumerator WaitToFresh()
    {
        // Fresh runs only after the end of the first frame, following InitAI in Start.
        yield return new WaitForEndOfFrame();

        Fresh();
    }

    /// <summary>
    /// 切换宠物时，动画
    /// </summary>
    void AddEffectToTheNameBoard()
    {
        FreshDes();
        Fresh();
        // Starts the board animation at step 1 from wherever the board currently is.
        bStartMove = true;
        step = 1;
    }

    /// <summary>
    /// Board path: rise to 100, drop to -140, bounce up to -40, settle at -63.
    /// </summary>
    float initPosY = 100;
    float firstPointY = -140f;
    float secondPointY = -40f;
    float lastPointY = -63;
    bool bStartMove = false;
    int step = 0;

    public GameObject topSpriteObj;
    public UISprite spriteLeftRope;
    public UISprite spriteRightRope;
    void Update()
    {
        if (!bStartMove)
        {
            return;
        }

        Vector3 v = topSpriteObj.transform.localPosition;

        if (step == 1)
        {
            #region STEP 1
            // Lerp with dt·8 moves about 13% of the remaining distance per frame at 60 fps. Step
            // checks use v, the position before this frame's move, allow a 5-unit margin, and then
            // snap to the target.
            topSpriteObj.transform.localPosition = Vector3.Lerp(v, new Vector3(v.x, initPosY, 0), Time.deltaTime * 8);

            if (topSpriteObj.transform.localPosition.y < lastPointY)
            {
                // Ropes lengthen only while the board is below -63. For example, at -140 the
                // height is 77 + 48 = 125.
                spriteLeftRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
                spriteRightRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
            }

            if (v.y >= (initPosY - 5))
            {
                step = 2;

                topSpriteObj.transform.localPosition = new Vector3(v.x, initPosY, 0);
            }
            #endregion
        }
        // The step checks are separate ifs, so a step set above also runs in the same frame.
        if (step == 2)
        {
            #region STEP 2

            topSpriteObj.transform.localPosition = Vector3.Lerp(v, new Vector3(v.x, firstPointY, 0), Time.deltaTime * 8);

            if (topSpriteObj.transform.localPosition.y < lastPointY)
            {
                spriteLeftRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
                spriteRightRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
            }

            if (v.y <= (firstPointY + 5))
            {
                topSpriteObj.transform.localPosition = new Vector3(v.x, firstPointY, 0);

                step = 3;
            }
            #endregion
        }
        if (step == 3)
        {
            #region STEP 3
            topSpriteObj.transform.localPosition = Vector3.Lerp(v, new Vector3(v.x, secondPointY, 0), Time.deltaTime * 8);

            if (topSpriteObj.transform.localPosition.y < lastPointY)
            {
                spriteLeftRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
                spriteRightRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
            }

            if (v.y >= (secondPointY - 5))
            {
                step = 4;

                topSpriteObj.transform.localPosition = new Vector3(v.x, secondPointY, 0);
            }
            #endregion
        }
        if (step == 4)
        {
            #region STEP 4
            topSpriteObj.transform.localPosition = Vector3.Lerp(v, new Vector3(v.x, lastPointY, 0), Time.deltaTime * 8);

            if (topSpriteObj.transform.localPosition.y < lastPointY)
            {
                spriteLeftRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
                spriteRightRope.height = (int)(lastPointY - topSpriteObj.transform.localPosition.y) + 48;
            }

            if (v.y <= (lastPointY + 5))
            {
                topSpriteObj.transform.localPosition = new Vector3(v.x, lastPointY, 0);

                step = 5;
                // Step 5 ends the motion. The next arrow click restarts it at step 1.
                bStartMove = false;
            }
            #endregion
        }
    }
	#endregion
}
