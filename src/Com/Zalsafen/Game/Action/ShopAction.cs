/*
 * Handles shop replies, and only command "2" (buy) does real work. On success it merges the
 * returned "bag_data" into the current user's bag, then refreshes the bag index from
 * "bag_idx_data". On failure the same command queues DoBuyFail on the main thread, where the
 * reply's "ret_type" code is read. Neither override calls the base implementation.
 */
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    using System.Collections;

    public class ShopAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            // Commands "1" and "3" are accepted but ignored. Any other command matches no case.
            switch (dto.cmd)
            {
                case "1": break;
                case "2": DoBuy(dto); break;
                case "3": break;
            }
        }
        /// <summary>
        /// DoBuy
        /// </summary>
        /// <param name="dto"></param>
        private void DoBuy(BaseDto dto)
        {
            // Items are added before the index refresh below. This keeps the bag contents and the
            // index table updated in the same order the reply lists them.
            BagMgr.i.ParseDataAndAddItem(dto.resposeJSON.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId, true, false, false);
            Hashtable bag_idx_data = dto.resposeJSON.GetRecd<Hashtable>("bag_idx_data");
            BagIdxMgr.i.FreshData(bag_idx_data);
        }

        public override void DoFail(BaseDto dto)
        {
            switch (dto.cmd)
            {
                case "1": break;
                // DoBuyFail runs on the main thread with the same dto, so it can read the failed
                // reply there.
                case "2": client.DispatchToMainThread(DoBuyFail, dto); break;
            }
        }
        /// <summary>
        /// DoBuyFail
        /// </summary>
        /// <param name="dto"></param>
        private void DoBuyFail(BaseDto dto)
        {
            // "ret_type" is read as a string, so the cases below compare text codes such as "3",
            // not integers.
            string retType = dto.resposeJSON.GetRecd<string>("ret_type");
            switch (retType)
            {
                case "1": break;
                case "2": break;
                case "3": break;
                case "4": break;
                case "5": break;
                case "6": break;
                case "7": break;
            }
        }
    }
}
