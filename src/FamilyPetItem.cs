/*
 * Shows one pet in a wrap list with its icon and nickname, and keeps the bound PetData so it can
 * be read back through GetData.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;

public class FamilyPetItem : YxWrapItemAttr
{
    public UISprite sprIcon;
    public UILabel lbName;

    PetData petData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Input that is not PetData leaves the previous icon, name and stored data untouched.
        if (data is PetData)
        {
            this.petData = data as PetData;
            sprIcon.spriteName = GameTool.GetPetIconSpriteName(petData);
            lbName.text = petData.m_NickName;
        }
    }

    void Start()
    {
        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbName);
    }

    public PetData GetData()
    {
        return petData;
    }
}
