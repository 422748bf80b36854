using Com.Zalsafen.Common.Data;

namespace Com.Zalsafen.Common.UI
{
    /// <summary>
    /// YxWrapItemAttr
    /// </summary>
    public class YxWrapItemAttr : YxBaseUI
    {
        /// <summary>
        /// -1 means the slot is hidden and bound to no data.
        /// </summary>
        public int realIdx = -1;

        /// <summary>
        /// SetData
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="realIdx">真实序号.</param>
        /// <param name="nIndex">显示序号</param>
        public virtual void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
        {

        }
    }

    public class YxWrapItemData : BaseData
    {
        public int id;
    }

}
