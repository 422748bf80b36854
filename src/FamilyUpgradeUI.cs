/*
 * Shows the upgrade window by activating it and passing the same family data to both the
 * family-level and storage-level upgrade panels, which render and handle their own upgrades.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 家族升级界面
/// </summary>
public class FamilyUpgradeUI : YxBaseUI {

    private FamilyInfoData infoData;    //家族完整数据

    public FamilyUpgradeItem upgradeItem;
    public FamilyUpgradeStorageItem upgradeStorageItem;

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="infoData"></param>
    public void Show( FamilyInfoData infoData ) {
        this.infoData = infoData;

        GameTool.SetActive( true, gameObject );

        upgradeItem.Show( infoData );
        upgradeStorageItem.Show( infoData );
    }
}
