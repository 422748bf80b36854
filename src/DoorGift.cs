/*
 * Handles a tap on the door gift object and always reports the tap as handled by returning true.
 * It does nothing in train mode, in paint state, during a running guide, or when no house is
 * loaded or the room is not yours. Otherwise it opens the yard through doorSrc when that is set,
 * then hides its own game object.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class DoorGift : ItemBaseFG {
	/// <summary>
	/// 门板的响应部份
	/// </summary>
	public YardDoorSrc doorSrc;

	public DoorGift() : base()
	{
	}

	public override bool CallOnTap()
	{
        // 训练模式不做任何处理
        if (GlobalParameters.IsTrainMode || GameHelper.GetPaintMgr().isInPaintState)
        {
            return true;
        }
        if (UserGuideMgr.i.IsGuideGoing)
        {
            return true;
        }
        if (House.i == null || !UserMgr.i.IsMyRoom)
        {
            return true;
        }

		// doorSrc may be left unassigned. In that case the yard is not opened, but the gift is
		// still hidden below.
		if(this.doorSrc != null) {
			this.doorSrc.DoOpenYard(false);
		}
		GameTool.SetActive(false, base.transform.gameObject);
		return true;
	}
}
