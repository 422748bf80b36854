/*
 * Recycles a fixed set of child item views under an NGUI scroll view, so a long data list is shown
 * with only as many GameObjects as there are children. Assigning ItemList binds child i to item i
 * and lays the children out one itemSize apart. From then on the panel's clip-move callback,
 * OnMove, turns the scroll offset into a window index, and FreshMoveItemPos moves each child that
 * has scrolled out of range to the other end and gives it the matching data. Dragging past either
 * end sets a head or end flag, which OnDragFinished turns into a time-limited callback.
 * MoveOnePage animates page jumps through FixedUpdate, while MoveRelative, MovePage and
 * ItemListLast jump the scroll view directly.
 */
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

namespace Com.Zalsafen.Common.UI
{
    /// <summary>
    /// YxUIWrapContent
    /// </summary>
    public class YxUIWrapContent : YxBaseUI
    {
        /// <summary>
        /// Real-time stamp of the last head refresh callback. It stays 0 until one fires, so the
        /// first one is never throttled.
        /// </summary>
        private float preUpdHeadTime = 0;
        /// <summary>
        /// Real-time stamp of the last end refresh callback, with the same rule: 0 means none has
        /// fired yet.
        /// </summary>
        private float preUpdEndTime = 0;

        /// <summary>
        /// Item views in child order, filled in Awake. Child k always shows a data index equal to k
        /// modulo the child count, and FreshMoveItemPos relies on this to pick which child to
        /// recycle.
        /// </summary>
        public System.Collections.Generic.List<YxWrapItemAttr> mChildren;
        /// <summary>
        /// Window index from the previous OnMove call. FreshMoveItemPos measures how far the window
        /// moved from here to nowIdx.
        /// </summary>
        private int preIdx;
        /// <summary>
        /// One item behind the first visible item (see OnMove). It is negative while the list is
        /// pulled past its head.
        /// </summary>
        private int nowIdx;
        private Transform mTrans;

        private UIPanel _mPanel;

        /// <summary>
        /// FreshItemPos sets these during a drag and OnDragFinished consumes them. Setting one
        /// always clears the other, so at most one is true.
        /// </summary>
        private bool needCallHead = false;
        private bool needCallEnd = false;

        /// <summary>
        /// 二阶段更新时间
        /// </summary>
        [HideInInspector]
        public int updFirstSeconds = 30;
        /// <summary>
        /// 最后更新时间
        /// </summary>
        [HideInInspector]
        public int updLastSeconds = 5;


        /// <summary>
        /// Scroll view on the parent object, found by Cache. Awake stops early when it is missing.
        /// </summary>
        private UIScrollView mScroll;

        /// <summary>
        /// Spacing between items along the scroll axis, in local units. It is used both for layout
        /// and for turning offsets into indices.
        /// </summary>
        public int itemSize = 100;

        /// <summary>
        /// Number of items that fit in the clip region. Awake replaces the default of 4 once the
        /// clip size is known.
        /// </summary>
        private int viewCnt = 4;

        /// <summary>
        /// Overscroll distance, in local units, past which a drag at either end flags a refresh
        /// callback.
        /// </summary>
        private int callBackOffset = 100;

        /// <summary>
        /// Invoked from OnDragFinished after a drag pulls the list past its head (first) or its end
        /// (second) by more than the callback offset.
        /// </summary>
        public EndFreshDelegate gotoHeadFreshDelegate;
        public EndFreshDelegate gotoEndFreshDelegate;

        private bool bIsCanClick = true;

        /// <summary>
        /// Data being shown. It must be set through ItemList before scrolling starts, because the
        /// scroll callbacks read its Count.
        /// </summary>
        private System.Collections.Generic.List<YxWrapItemData> dataList;

        public delegate void EndFreshDelegate();


        /// <summary>
        /// mPanel
        /// </summary>
        public UIPanel mPanel
        {
            get { return _mPanel; }
            set
            {
                _mPanel = value;
                DebugTool.Log("[YxUIWrapContent.mPanel] mPanel is null ? " + (value == null));
            }
        }

        /// <summary>
        /// ScrollView
        /// </summary>
        public UIScrollView ScrollView
        {
            get { return mScroll; }
        }

        /// <summary>
        /// CallBackOffset
        /// </summary>
        public int CallBackOffset
        {
            get { return callBackOffset; }
            set
            {
                // Zero or negative values fall back to the default of 100.
                if (value > 0)
                {
                    callBackOffset = value;
                }
                else
                {
                    callBackOffset = 100;
                }
            }
        }

        // Use this for initialization
        void Awake()
        {
            // Without a horizontal or vertical scroll view on the parent, no children are
            // collected and no callbacks are hooked.
            if (!Cache())
            {
                return;
            }
            else
            {
                mChildren.Clear();
                for (int i = 0; i < mTrans.childCount; ++i)
                {
                    mChildren.Add(mTrans.GetChild(i).GetComponent<YxWrapItemAttr>());
                }
                // Every clip move re-evaluates the window index. The end of each drag decides
                // whether a head or end callback is due.
                mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
                mScroll.onDragFinished = OnDragFinished;

                UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
                if (sv != null)
                {
                    Vector3 v = Vector3.zero;
                    if (sv.movement == UIScrollView.Movement.Vertical)
                    {
                        if (itemSize > 0)
                        {
                            // Items per view, rounded up so a partly visible item counts. A
                            // 450-high clip with itemSize 100 gives 5.
                            viewCnt = Mathf.CeilToInt(mPanel.baseClipRegion.w / itemSize);
                        }
                    }
                    else if (sv.movement == UIScrollView.Movement.Horizontal)
                    {
                        if (itemSize > 0)
                        {
                            viewCnt = Mathf.CeilToInt(mPanel.baseClipRegion.z / itemSize);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// ItemList
        /// </summary>
        public System.Collections.Generic.List<YxWrapItemData> ItemList
        {
            get { return dataList; }
            set
            {
                dataList = value;
                DebugTool.Log("[YxUIWrapContent.ItemList] : dataList.Count  ", dataList.Count);
                ResetPostion();
                // With fewer items than fit in one view, dragging is disabled while the content
                // fits.
                if (dataList.Count < viewCnt)
                {
                    mScroll.disableDragIfFits = true;
                }
                else
                {
                    mScroll.disableDragIfFits = false;
                }
            }
        }

        /// <summary>
        /// NowIdx
        /// </summary>
        public int NowIdx
        {
            get { return nowIdx; }
        }

        /// <summary>
        /// 隐藏所有子物体
        /// </summary>
        public void ResetALLChildrenStatus()
        {
            if (mChildren == null)
            {
                return;
            }
            for (int i = 0; i < mChildren.Count; i++)
            {
                mChildren[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ResetPostion
        /// </summary>
        public void ResetPostion()
        {
            // Child i shows item i. Children beyond the data are hidden and marked -1, so
            // recycling never matches them.
            for (int i = 0; i < mChildren.Count; ++i)
            {
                YxWrapItemAttr mAttr = mChildren[i];
                if (i < dataList.Count)
                {
                    mAttr.realIdx = i;
                    mAttr.gameObject.SetActive(true);
                    mAttr.SetData(dataList[i], i);
                }
                else
                {
                    mAttr.realIdx = -1;
                    mAttr.gameObject.SetActive(false);
                }
                Vector3 v = mAttr.transform.localPosition;
                // Items run rightward on x or downward on y. Child 3 with itemSize 100 sits at x
                // 300 or y -300.
                if (mScroll.movement == UIScrollView.Movement.Horizontal)
                {
                    v.x = i * itemSize;
                }
                else
                {
                    v.y = -i * itemSize;
                }
                mAttr.transform.localPosition = v;
            }
            preIdx = 0;
            nowIdx = 0;

            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
            if (sv != null)
            {
                // The clip-move callback is detached while the view snaps back, so OnMove does not
                // recycle the children that were just rebound. It is restored afterwards.
                mPanel.onClipMove = null;
                sv.ResetPosition();
                mPanel.onClipMove = OnMove;
            }
        }

        /// <summary>
        /// 继续滑动
        /// </summary>
        public System.Collections.Generic.List<YxWrapItemData> ItemListLast
        {
            set
            {
                DebugTool.Log("[YxUIWrapContent.ItemListLast] now idx : " + nowIdx);
                // The position is captured before the data is replaced. A negative index, from a
                // pull past the head, counts as 0.
                int nowIndex = this.NowIdx;
                if (nowIndex <= 0)
                {
                    nowIndex = 0;
                }
                dataList = value;
                this.MoveRelative(nowIndex);
                if (dataList.Count < viewCnt)
                {
                    mScroll.disableDragIfFits = true;
                }
                else
                {
                    mScroll.disableDragIfFits = false;
                }
            }
        }

        /// <summary>
        /// 翻像前后列，但是不会比最小序号小和比最大序号大
        /// </summary>
        /// <param name="bIsLeft">If set to <c>true</c> b is left.</param>
        public void MoveOnePageRelative(bool bIsLeft)
        {
            // There is nothing to page through when all items fit.
            if (dataList.Count <= viewCnt)
            {
                return;
            }
            if (bIsLeft)
            {
                // The page size is passed as the scroll delta, negative to go back.
                mScroll.Scroll(-viewCnt);
            }
            else
            {
                mScroll.Scroll(viewCnt);
            }
        }

        /// <summary>
        /// 翻像前后列（整页滑动）
        /// </summary>
        /// <param name="bIsLeft">If set to <c>true</c> b is left.</param>
        public void MoveOnePage(bool bIsLeft)
        {
            int itemNumLeft = itemSize;
            float nowPos = 0;
            // Blocks repeated presses until FixedUpdate finishes the animation and sets this back
            // to true, or until the end of this call when no scroll starts.
            if (bIsCanClick == false)
            {
                return;
            }
            else
            {
                bIsCanClick = false;
            }

            if (mScroll.movement == UIScrollView.Movement.Horizontal)
            {
                // Vertical offsets grow downward as negative y. Flipping the sign makes position
                // grow with scrolling on both axes.
                nowPos = mScroll.panel.clipOffset.x;
            }
            else
            {
                nowPos = -mScroll.panel.clipOffset.y;
            }

            // One-based count of items scrolled past the start: an offset of 350 with itemSize 100
            // gives 4.
            int ShowNumLeft = Mathf.FloorToInt(nowPos / itemSize) + 1;

            if (bIsLeft)
            {
                // Going back moves a full page if at least viewCnt items lie before the current
                // page, otherwise only the items that do. With viewCnt 5, ShowNumLeft 7 moves back
                // 2 items and ShowNumLeft 4 does not scroll.
                if (ShowNumLeft - viewCnt >= viewCnt)
                {
                    // The target is measured on the x clip offset, and FixedUpdate animates toward
                    // it.
                    mTmpPos = mPanel.clipOffset.x - itemSize * viewCnt;
                    bIsNeedScroll = true;
                }
                else if (ShowNumLeft - viewCnt >= 1)
                {
                    mTmpPos = mPanel.clipOffset.x - itemSize * (ShowNumLeft - viewCnt);
                    bIsNeedScroll = true;
                }
            }
            else
            {
                // Going forward with 20 items, viewCnt 5 and ShowNumLeft 4 leaves 16 items ahead,
                // so the target is a full page, 500 units on.
                if (dataList.Count - ShowNumLeft >= viewCnt)
                {
                    mTmpPos = mPanel.clipOffset.x + itemSize * viewCnt;
                    bIsNeedScroll = true;
                }
                else if (dataList.Count - ShowNumLeft >= 1)
                {
                    mTmpPos = mPanel.clipOffset.x + itemSize * (dataList.Count - ShowNumLeft);
                    bIsNeedScroll = true;
                }
            }

            // No target was set, so clicks are re-enabled at once.
            if (!bIsNeedScroll)
            {
                bIsCanClick = true;
            }
        }

        /// <summary>
        /// MoveOnePage sets this, and FixedUpdate clears it when the animation ends. mTmpPos is the
        /// target x clip offset.
        /// </summary>
        private bool bIsNeedScroll = false;
        private float mTmpPos = 0;
        void FixedUpdate()
        {
            if (bIsNeedScroll)
            {
                // Each physics step closes a fixed share of the remaining distance. With a 0.02 s
                // step that share is 10%, so the motion slows as it nears the target.
                mPanel.clipOffset = Vector2.Lerp(mPanel.clipOffset, new Vector2(mTmpPos, mPanel.clipOffset.y), Time.fixedDeltaTime * 5);
                // The panel moves opposite to its clip offset, so the clipped window stays fixed
                // while the content slides under it.
                mPanel.transform.localPosition = new Vector3(-mPanel.clipOffset.x, mPanel.clipOffset.y, 0);
                // Within 5 units of the target the animation ends.
                if (Mathf.Abs(mPanel.clipOffset.x - mTmpPos) <= 5)
                {
                    bIsNeedScroll = false;
                    mTmpPos = 0;

                    // The final offset is set 3 units past the stop point before clicks are
                    // allowed again.
                    mPanel.clipOffset = new Vector2(mPanel.clipOffset.x +3f, mPanel.clipOffset.y);
                    mPanel.transform.localPosition = new Vector3(-mPanel.clipOffset.x, mPanel.clipOffset.y, 0);

                    bIsCanClick = true;
                }
            }
        }

        /// <summary>
        /// 翻像前后列（边滑动边自动定位）
        /// </summary>
        /// <param name="bIsLeft">If set to <c>true</c> b is left.</param>
        public void MovePage(bool bIsLeft)
        {
            float nowPos = 0;
            if (mScroll.movement == UIScrollView.Movement.Horizontal)
            {
                nowPos = mScroll.panel.clipOffset.x;
            }
            else
            {
                nowPos = -mScroll.panel.clipOffset.y;
            }

            // Rounded to the nearest item, so an offset of 240 with itemSize 100 counts as item 2.
            int ShowNumLeft = Mathf.RoundToInt(nowPos / itemSize);
            if (bIsLeft)
            {
                // Stepping back from the first item wraps to the last one, and MoveRelative then
                // clamps it to the last full page.
                if (ShowNumLeft > 0)
                {
                    MoveRelative(--ShowNumLeft);
                }
                else
                {
                    MoveRelative(dataList.Count - 1);
                }
            }
            else
            {
                // Stepping forward from the last item wraps to the first.
                if (ShowNumLeft < dataList.Count - 1)
                {
                    MoveRelative(++ShowNumLeft);
                }
                else
                {
                    MoveRelative(0);
                }
            }
        }

        /// <summary>
        /// MoveRelative
        /// </summary>
        /// <param name="count">Count.</param>
        public void MoveRelative(int count)
        {
            DebugTool.Log("[YxUIWrapContent.MoveRelative] count :  " + count + ", viewCnt : "
                + viewCnt + ", nowIdx : " + nowIdx);
            // Reassigning the list rebinds every child from index 0 and snaps the view back to its
            // start, so the move below is measured from the head of the list.
            this.ItemList = this.dataList;
            count += (-nowIdx);
            DebugTool.Log("count :  " + count);
            // Clamped so the last page is still full. With 20 items and viewCnt 5, a count of 18
            // becomes 15.
            if (count > dataList.Count - viewCnt)
            {
                count = dataList.Count - viewCnt;
            }
            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
            if (sv != null)
            {
                Vector3 v = Vector3.zero;
                // Vertical lists move up by itemSize per item and horizontal lists move left. A
                // count of 3 with itemSize 100 gives (0, 300) or (-300, 0).
                if (sv.movement == UIScrollView.Movement.Vertical)
                {
                    v = new Vector3(0, itemSize * count, 0);
                }
                else if (sv.movement == UIScrollView.Movement.Horizontal)
                {
                    v = new Vector3(-itemSize * count, 0, 0);
                }

                sv.MoveRelative(v);
            }
        }

        /// <summary>
        /// Cache
        /// </summary>
        /// <returns><c>true</c>, if cache was cached, <c>false</c> otherwise.</returns>
        private bool Cache()
        {
            mTrans = transform;
            // The panel and the scroll view are both taken from the parent object, so this
            // component must sit directly under the scroll view.
            mPanel = mTrans.parent.GetComponent<UIPanel>();
            mScroll = mTrans.parent.GetComponent<UIScrollView>();
            if (mScroll == null)
            {
                return false;
            }
            // Only horizontal and vertical scrolling are supported. Any other movement mode makes
            // Awake return with nothing hooked up.
            if (mScroll.movement == UIScrollView.Movement.Horizontal ||
                mScroll.movement == UIScrollView.Movement.Vertical)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 在滑动
        /// </summary>
        /// <param name="panel">Panel.</param>
        public void OnMove(UIPanel panel)
        {
            float nowPos = 0;
            if (mScroll.movement == UIScrollView.Movement.Horizontal)
            {
                nowPos = mScroll.panel.clipOffset.x;
            }
            else
            {
                nowPos = -mScroll.panel.clipOffset.y;
            }
            preIdx = nowIdx;
            // The index is the floor of the offset in items, minus one when positive, so recycling
            // lags one item behind the view. An offset of 350 with itemSize 100 gives 2, and an
            // offset of -30 gives -1.
            nowIdx = Mathf.FloorToInt(nowPos / itemSize);

            if (nowIdx > 0)
            {
                nowIdx -= 1;
            }

            // Children move only when the index changes, not on every clip move.
            if (preIdx != nowIdx)
            {
                FreshItemPos(nowPos);
            }
        }

        /// <summary>
        /// FreshItemPos
        /// </summary>
        /// <param name="offsetVal">OffsetVal.</param>
        private void FreshItemPos(float offsetVal)
        {
            DebugTool.Log("[YxUIWrapContent.FreshItemPos] offsetVal : " + offsetVal);
            int childCount = mChildren.Count;

            // When the list is pulled before its head, clamping is turned on and the spring is
            // stopped. If the drag came back from deeper in the list, the children are recycled
            // back toward index 0.
            if (nowIdx < 0)
            {
                if (!mScroll.restrictWithinPanel)
                {
                    mScroll.restrictWithinPanel = true;
                    mScroll.DisableSpring();
                }
                
                //从上往下翻
                if (preIdx > 0)
                {
                   
                    FreshMoveItemPos();
                }
                // With the default offset of 100, pulling more than 100 units past the head flags
                // a head refresh.
                if (offsetVal < -callBackOffset)
                {
                    DebugTool.Log("[YxUIWrapContent.FreshItemPos] this.gotoHeadFreshDelegate : " + this.gotoHeadFreshDelegate);
                    needCallHead = true;
                    needCallEnd = false;
                }
            }
            else if (nowIdx + childCount > dataList.Count)
            {
                // Here the window runs past the last item. The spring target is pinned to the last
                // page's x offset before clamping is forced on.
                if (sp == null)
                {
                    sp = mScroll.GetComponent<SpringPanel>();
                }
                if (sp != null)
                {
                    sp.target.x = -itemSize * (dataList.Count - viewCnt - 1);
                }

                //防止出现特殊状态
                mScroll.restrictWithinPanel = true;
                mScroll.DisableSpring();

                FreshMoveItemPos();
                // This is the offset that counts as pulling past the end. With 20 items, viewCnt
                // 5, itemSize 100 and callBackOffset 100 it is 1600. With fewer items than one
                // view it is callBackOffset alone.
                int updSize = dataList.Count < viewCnt ? callBackOffset : (dataList.Count - viewCnt) * itemSize
                    + callBackOffset;
                DebugTool.Log("[YxUIWrapContent.FreshItemPos] updSize : " + updSize);

                // nowIdx is clamped so the window's last child lands on the last item, and the
                // next OnMove measures from there.
                this.nowIdx = dataList.Count - childCount;
                if (offsetVal >= updSize)
                {
                    needCallHead = false;
                    needCallEnd = true;
                }
            }
            else
            {
                FreshMoveItemPos();
            }
        }

        /// <summary>
        /// OnDragFinished
        /// </summary>
        private void OnDragFinished()
        {
            DebugTool.Log("[YxUIWrapContent.OnDragFinished]");
            // Each flag is cleared even when its callback is throttled, so one drag gives at most
            // one callback.
            if (needCallHead)
            {
                needCallHead = false;

                // Head refreshes are limited to one per updFirstSeconds of real time, 30 by
                // default.
                if(preUpdHeadTime> 0 && (Time.realtimeSinceStartup - preUpdHeadTime) < updFirstSeconds)
                {
                    return;
                }
                preUpdHeadTime = Time.realtimeSinceStartup;

                DebugTool.Log("[YxUIWrapContent.OnDragFinished] updEnd : " + needCallHead
                    + ", this.gotoEndFreshDelegate : " + gotoHeadFreshDelegate);
                if (gotoHeadFreshDelegate != null)
                {
                    gotoHeadFreshDelegate();
                }
                AudioFactory.i.PlaySound("Audio/Sound/fresh_page", false);
            }
            if (needCallEnd)
            {
                needCallEnd = false;

                // End refreshes use the shorter updLastSeconds limit, 5 by default.
                if (preUpdEndTime > 0 && (Time.realtimeSinceStartup - preUpdEndTime) < updLastSeconds)
                {
                    return;
                }
                preUpdEndTime = Time.realtimeSinceStartup;

                DebugTool.Log("[YxUIWrapContent.OnMoveEnd] OnDragFinished : " + needCallEnd
                    + ", this.gotoEndFreshDelegate : " + gotoEndFreshDelegate);
                if (gotoEndFreshDelegate != null)
                {
                    gotoEndFreshDelegate();
                }
                AudioFactory.i.PlaySound("Audio/Sound/fresh_page", false);
            }
        }

        /// <summary>
        /// 刷新子物体的位置
        /// </summary>
        private void FreshMoveItemPos()
        {
            // Nothing is moved when the previous index was before the head.
            if (preIdx < 0)
            {
                return;
            }
            int childCount = mChildren.Count;

            // When every item has its own child, the binding from ResetPostion already covers the
            // whole list.
            if (dataList.Count <= childCount)
            {
                return;
            }
            int move = 0;
            // Returning from before the head counts as moving back to index 0.
            if (nowIdx < 0)
            {
                move = 0 - preIdx;
            }
            else
            {
                move = nowIdx - preIdx;
            }

            // Moving forward, the child that held item preIdx+i has scrolled off the front and
            // becomes item preIdx+childCount+i. With 6 children, preIdx 2 and nowIdx 4, slots 2
            // and 3 become items 8 and 9.
            if (move > 0)
            {
                for (int i = 0; i < move; ++i)
                {
                    int pos = (i + preIdx) % childCount;
                    pos = System.Math.Abs(pos);
                    int realIdx = preIdx + childCount + i;
                    // The loop stops at the end of the data, or at the first child that already
                    // shows its target item.
                    if (realIdx >= dataList.Count)
                    {
                        return;
                    }
                    YxWrapItemAttr mAttr = mChildren[pos];
                    if (mAttr.realIdx == realIdx)
                    {
                        return;
                    }
                    mAttr.realIdx = realIdx;

                    Vector3 v = mAttr.transform.localPosition;
                    if (mScroll.movement == UIScrollView.Movement.Horizontal)
                    {
                        v.x = (preIdx + childCount + i) * itemSize;
                    }
                    else
                    {
                        v.y = -(preIdx + childCount + i) * itemSize;
                    }
                    mAttr.transform.localPosition = v;
                    YxWrapItemData mData = dataList[realIdx];
                    mAttr.SetData(mData, realIdx);
                }
            }
            else
            {
                // Moving backward, the child holding item preIdx+childCount-1-i, the last of the
                // old window, becomes item preIdx-1-i. With 6 children, preIdx 4 and nowIdx 2,
                // slots 3 and 2 become items 3 and 2.
                move = System.Math.Abs(move);
                for (int i = 0; i < move; ++i)
                {
                    int pos = (preIdx + (childCount - 1) - i) % childCount;
                    pos = System.Math.Abs(pos);
                    int realIdx = preIdx - 1 - i;
                    if (realIdx < 0 || realIdx >= dataList.Count)
                    {
                        return;
                    }
                    YxWrapItemAttr mAttr = mChildren[pos];
                    if (mAttr.realIdx == realIdx)
                    {
                        return;
                    }
                    mAttr.realIdx = realIdx;
                    Vector3 v = mAttr.transform.localPosition;
                    if (mScroll.movement == UIScrollView.Movement.Horizontal)
                    {
                        v.x = (preIdx - 1 - i) * itemSize;
                    }
                    else
                    {
                        v.y = -(preIdx - 1 - i) * itemSize;
                    }
                    mAttr.transform.localPosition = v;
                    YxWrapItemData mData = dataList[realIdx];
                    mAttr.SetData(mData, realIdx);
                }
            }
        }

        /// <summary>
        /// SpringPanel on the scroll view. It is looked up the first time the list runs past its
        /// end and reused after that.
        /// </summary>
        private SpringPanel sp;

    }
}
