/*
 * Row in a wrapped list of pets to choose from, bound to a RecyclePetData item through SetData.
 * Tapping the row flips isChecked on that shared data object and redraws the check mark. Because
 * the state lives in the data rather than in the row, it survives row reuse, and SetData restores
 * the mark from it every time a row is bound.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Const;
/// <summary>
/// 选择宠物
/// </summary>
public class PetChoiceItem : YxWrapItemAttr
{
    private const string SPR_NAME_SEX_BG_NAN = "33";
    private const string SPR_NAME_SEX_BG_NV = "34";
    private const string SPR_NAME_SEX_NAN = "37";
    private const string SPR_NAME_SEX_NV = "38";

    public UILabel lbNickName;
    public UILabel lbBloodTitle;
    public UILabel lbBlood;
    public UISprite sprSex;
    public UISprite sprBg;
    public UISprite sprIcon;
    public UISprite sprDuiHao;
    /// <summary>
    /// Colours are written as byte values divided by 255 to give Unity's 0–1 range.
    /// </summary>
    private readonly Color COLOR_NV = new Color(229 / 255f, 22 / 255f, 138 / 255f);
    private readonly Color COLOR_NAN = new Color(2 / 255f, 160 / 255f, 232 / 255f);
    RecyclePetData recyclePetData;
    /// <summary>
    /// Colours and background are chosen from Sex, while the sex icon comes from m_Gender through
    /// GetPetSexIconSpriteName. A Sex that is neither Male nor Female leaves the label colour and
    /// background as the row last had them.
    /// </summary>
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        recyclePetData = (RecyclePetData)data;
        FreshLanguage();
        if (recyclePetData.petData.Sex == SexDef.Male)
        {
            lbBlood.color = COLOR_NAN;
            sprBg.spriteName = SPR_NAME_SEX_BG_NAN;
        }
        else if (recyclePetData.petData.Sex == SexDef.Female)
        {
            lbBlood.color = COLOR_NV;
            sprBg.spriteName = SPR_NAME_SEX_BG_NV;
        }
        sprIcon.spriteName = GameTool.GetPetIconSpriteName(recyclePetData.petData);
        sprSex.spriteName = GetPetSexIconSpriteName(recyclePetData.petData);
        lbNickName.text = recyclePetData.petData.m_NickName;
        GameTool.SetPetBlood(recyclePetData.petData, lbBloodTitle, lbBlood);
        FreshDuiHao();

    }

    void FreshDuiHao()
    {
        if (recyclePetData.isChecked)
        {
            GameTool.SetActive(sprDuiHao.gameObject, true);
        }
        else
        {
            GameTool.SetActive(sprDuiHao.gameObject, false);
        }
    }

    /// <summary>
    /// 获取性别标签
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string GetPetSexIconSpriteName(PetData data)
    {
        if (data == null)
        {
            return SPR_NAME_SEX_NV;
        }
        if ("1" == data.m_Gender)
        {
            return SPR_NAME_SEX_NAN;
        }
        else if ("2" == data.m_Gender)
        {
            return SPR_NAME_SEX_NV;
        }
        return string.Empty;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbNickName, lbBlood, lbBloodTitle });
    }
    /// <summary>
    /// Toggles the flag on the bound data and redraws the mark to match.
    /// </summary>
    public void OnClickChoice()
    {
        recyclePetData.isChecked = !recyclePetData.isChecked;
        FreshDuiHao();
    }
}
/// <summary>
/// 待回收的宠物
/// </summary>
public class RecyclePetData : YxWrapItemData
{
    /// <summary>
    /// 是否选中
    /// </summary>
    public bool isChecked;
    /// <summary>
    /// Pet shown by the row; SetData dereferences it without a null check.
    /// </summary>
    public PetData petData;
}
