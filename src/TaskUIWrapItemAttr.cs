/*
 * Wrap-list row for one task. SetData fills the task name and view button text, and shows a level
 * notice when the player is below the task's level. The view click opens TaskItemUI with the
 * stored row data.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Sfs2X.Entities.Data;
using Com.Zalsafen.Common.UI;

public class TaskUIWrapItemAttr : YxWrapItemAttr {

    [SerializeField]
    UILabel Lable_TaskName;

    public UILabel label_lookAt;

    public TaskUIItemWrapData mData;

    public UILabel label_taskNeedLvNotice;

    System.Text.StringBuilder tmpStringBuilder;

    void Awake()
    {
        tmpStringBuilder = new System.Text.StringBuilder();
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(new UILabel[] { Lable_TaskName, label_taskNeedLvNotice });
        GameTool.SetUILabelFont(new UILabel[] { label_lookAt});
    }


    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Data of any other type is ignored, leaving the row as it was.
        if(data is TaskUIItemWrapData)
        {
            mData = data as TaskUIItemWrapData;

            tmpStringBuilder.Length = 0;

            FreshLanguage();

            label_lookAt.text = LocalLang.VIEW;

            Lable_TaskName.text = mData.item.strTaskName;

            label_taskNeedLvNotice.gameObject.SetActive(false);

            // The test is strictly greater: a task needing level 10 shows the notice to a level 9
            // player but not to a level 10 one.
            if (mData.item.nNeedLevel > UserMgr.i.MyUserData.m_nLv)
            {
                label_taskNeedLvNotice.gameObject.SetActive(true);

                label_taskNeedLvNotice.text = string.Format(LocalLang.NEED_N_LV, mData.item.nNeedLevel);
            }
        }
    }

    void OnClickLookAt()
    {
        TaskItemUI.OpenUI(mData);
    }
}
