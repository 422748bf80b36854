/*
 * Purchase dialog for practice items of either buy type. Init sets the type and the user, and a
 * quantity input drives the displayed bone cost. Buy checks the user's bones and deducts them
 * locally, then sends a shop request with a fixed item id for each type. Special items cost twice
 * as much as normal ones, and CalcBone is the one place where both the displayed price and the
 * charged price come from.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class PracticeBuyUI : YxBaseUI {

    public UISprite icon;
    public UIInput labInput;
    public UILabel labBtn;
    public UILabel labBone;
    public UILabel labBoneCost;

    PraticeBuyType buyType = PraticeBuyType.Special;
    private UserData userData;


    /// <summary>
    /// Must be called before the dialog is used. It resets the quantity to zero and refreshes the
    /// cost label, and Buy relies on the userData set here.
    /// </summary>
    public void Init(PraticeBuyType buyType, UserData userData)
    {
        this.buyType = buyType;
        this.userData = userData;
        if (buyType == PraticeBuyType.Normal)
        {
            icon.spriteName = "4";
        }
        else if (buyType == PraticeBuyType.Special)
        {
            icon.spriteName = "3";
        }
        FreshLanguage();
        InitTxt();
        labInput.value = "0";
        UpdateLabBone();        
    }

    void UpdateLabBone()
    {
        int num = CommonUtils.ParseInt(labInput.value);
        int costBone = CalcBone(num);
        labBone.text = "[u]" + costBone.ToString() + "[/u]";
    }


    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetInputFont(new UIInput[] { labInput });
        GameTool.SetUILabelFont(new UILabel[] { labBtn, labBone,labBoneCost });
    }


    void InitTxt()
    {
        GameTool.SetUILabelText(labBtn, LocalLang.BUY);
        GameTool.SetUILabelFont(new UILabel[] { labBone });
        GameTool.SetUILabelText(labBoneCost, LocalLang.BUY_COOKY_HINT+"：");
    }

    /// <summary>
    /// Cost in bones is the quantity for Normal and double the quantity for Special; for example, a
    /// quantity of 3 costs 6 bones as Special.
    /// </summary>
    int CalcBone(int num)
    {
        int costBone = num;
        if (buyType == PraticeBuyType.Normal)
        {
            costBone = num;
        }
        else if (buyType == PraticeBuyType.Special)
        {
            costBone = num*2;
        }

        return costBone;
    }

	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnInuptChange()
    { 
        UpdateLabBone();
    }

    public void AddOne()
    {
        int num = CommonUtils.ParseInt(labInput.value);
        num++;
        labInput.value = num.ToString();
    }

    public void SubOne()
    {
        int num = CommonUtils.ParseInt(labInput.value);
        // Keeps this button from taking the quantity below zero.
        if (num == 0)
        {
            return;
        }
        num--;
        labInput.value = num.ToString();
    }

    public void Close()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void Buy()
    {
        int num = CommonUtils.ParseInt(labInput.value);
        int costBone = CalcBone(num);
        // A zero quantity gives zero cost and is rejected before any bone check.
        if (costBone == 0)
        {
            TipMgr.i.Alert(LocalLang.BUY_NUM_ZERO);
            return;
        }

        if (!userData.moneyData.HasEnoughBone(costBone))
        {
            TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK,userData.moneyData.TotalBone, costBone));
            return;
        }

        // Bones are deducted locally before the shop request is sent.
        GameTool.SubMyBone(costBone);
        ShopDto dtoShop = GameTool.GetDto<ShopDto>();
        dtoShop.itemId = buyType == PraticeBuyType.Normal ? "20301001" : "20301002";
        dtoShop.count = num;
        GameBridge.logicMgr.GetLogic<ShopLogic>().DoBuyShopItem(dtoShop);
        Close();
    }



}
