/*
 * Builds the outgoing JSON for bag requests and packs item lists into delimited strings. Deleting
 * and placing paint both join each item's fields with "_" and separate the items with a list
 * separator. Placing paint also has side effects: for each paint being taken back, it clears
 * findId on the matching BagMgr item and schedules its removal from House on the main thread.
 * Because of this, calling GetSendJSONObject more than once for cmd "6" repeats those side
 * effects.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// 背包数据传输对象
    /// </summary>
    public class BagDto : BaseDto
    {
        public string tUserId;//查看背包时传入
        public string clothMsg;//装备物品数据
        public int bagType = 0;//requestBag，3为购买系统酷喜无限包，4为购买vip酷喜无限包,//8为花萌萌涂鸦
        public int bagSub = 0;//requestBag， 26时：装饰道具，27时：安全检查道具，28时：分享点赞道具，29时：本格推送道具
        public List<BagItem> retData;
        public BagMgr.VoidListBagItemDelegate callBack;


        public List<BagItem> delData;//删除物品
        public List<BagItem> changedPaints = new List<BagItem>();//使用的涂鸦物品，可能是摆放也可能是撤回
        public string paintKey;
        public int findLevel;
        public int interLevel = -1;//0:全服最佳，1：区服最佳，2：好友间最佳，3：拍拍，-1则不传


        public string itemId;//使用物品id，
        public ulong idx;
        public BagItem item;
        public int petsId;

        /// <summary>
        /// 子码命令合集 //--item
        /// </summary>
        static Dictionary<string, int> msgBagSet = new Dictionary<string, int>() {
		{"1",1},//查看背包
		{"2",1},//系统穿戴物
		{"3",1},//删除背包物品
		{"4",1},//时光卡牌穿戴
		{"5",1},//使用背包道具
		{"6",1},//摆放涂鸦
		{"7",1},//武器鉴定信息
		{"8",1},//武器最佳记录
		{"9",1},//购买background背包
	};

        public BagDto()
        {

        }

        /// <summary>
        /// The switch picks the fields by cmd and writes them into the envelope from GenJSONObject.
        /// A cmd with no case here sends only msg and cmd.
        /// </summary>
        public override JSONObject GetSendJSONObject()
        {
            JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1": jo.Add("t_user_id", tUserId); break;
                case "4": jo.Add("cloth_msg", clothMsg); break;
                case "3":
                    {
                        // The deleted items are joined as sId_idx, separated by commas. For
                        // example, items (a,3) and (b,5) first give "a_3,b_5,", and then the
                        // trailing comma is removed to give "a_3,b_5". An empty delData gives an
                        // empty string.
                        string szData = string.Empty;
                        for (int i = 0; i < delData.Count; i++)
                        {
                            szData += delData[i].sId + "_" + delData[i].idx + ",";
                        }
                        // The guard keeps Remove from being called on an empty string when there
                        // is nothing to delete.
                        if (delData.Count > 0)
                        {
                            szData = szData.Remove(szData.Length - 1);
                        }
                        jo.Add("item_id", szData);
                        break;
                    }
                case "5":
                    jo.Add("item_id", itemId);
                    jo.Add("idx", idx);
                    jo.Add("bag_type", bagType);//8为花萌萌涂鸦
                    jo.Add("bag_sub", bagSub);
                    jo.Add("pets_id", petsId);//使用物品时可以带物品id参数，确定特殊行为
                    break;
                case "6":
                    {
                        string paintTxt = string.Empty;
                        for (int i = 0; i < changedPaints.Count; i++)
                        {
                            DebugTool.Log("[BagDto.GetSendJSONObject] " + changedPaints[i].location);

                            //移除动作特殊处理，以便还原本格数据时，保证地上的涂鸦为看它格的结果
                            if (changedPaints[i].location == PaintItemLocation.FREE_OFF)
                            {
                                BagItem paintItem = BagMgr.i.GetItemByKey(changedPaints[i].key);
                                if (paintItem != null)
                                {
                                    paintItem.findId = 0;
                                    // The House update runs later on the main thread, and House.i
                                    // is checked when it runs, not when it is scheduled. The
                                    // retDto argument is ignored.
                                    GameBridge.yxClient.DispatchToMainThread(
                                        (retDto) =>
                                        {
                                            if (null != House.i)
                                            {
                                                House.i.RemovePaintFromSpaceDic(paintItem);
                                            }
                                        }, null);
                                }
                            }
                            // Each entry is written as sId_idx_position_euler_location, using the
                            // Vector3 ToString forms and the location's int value. Entries are
                            // separated by ";".
                            paintTxt += changedPaints[i].sId + "_" + changedPaints[i].idx + "_" + changedPaints[i].paintItemLocalPosition.ToString() + "_" + changedPaints[i].paintItemLocalEulerAngles.ToString() + "_" + (int)changedPaints[i].location + ";";
                        }
                        // This strips the final ";". With no changed paints, paintTxt stays empty.
                        if (changedPaints.Count >= 1)
                        {
                            paintTxt = paintTxt.Remove(paintTxt.Length - 1);
                        }

                        DebugTool.Log("[BagDto.GetSendJSONObject] send place paint txt:", paintTxt);
                        jo.Add("changed_paints", paintTxt);
                        // The player's current location is sent with every placement batch.
                        jo.Add("location", (int)GlobalParameters.CurLocation);
                        break;
                    }
                case "7":
                    jo.Add("t_user_id", tUserId);
                    jo.Add("paint_key", paintKey);
                    jo.Add("find_level", findLevel);
                    break;
                case "8":
                    jo.Add("paint_key", paintKey);
                    // The target user comes from UserMgr.curVisitUserId, not from tUserId.
                    // inter_level is left out while interLevel is -1.
                    jo.Add("t_user_id", UserMgr.i.curVisitUserId.ToString());
                    if (interLevel != -1)
                    {
                        jo.Add("inter_level", interLevel);
                    }
                    break;
                // cmd "9" and cmd "11" send the same two fields, item_id and idx.
                case "9":
                    jo.Add("item_id", itemId);
                    jo.Add("idx", idx);
                    break;
                // cmd "10" sends only the bag type and subtype.
                case "10":
                    jo.Add("bag_type", bagType);//8为花萌萌涂鸦
                    jo.Add("bag_sub", bagSub);
                    break;
                case "11":
                    jo.Add("item_id", itemId);
                    jo.Add("idx", idx);
                    break;
                default: break;
            }
            return jo;
        }
    }
}
