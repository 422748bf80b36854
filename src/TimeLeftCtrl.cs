/*
 * Counts down a find item's remaining time as h:m:s text. SetData takes the item's end time, and
 * SetTime splits the time left against server time and starts a one-second UnityTimer the first
 * time only. Each tick decrements the parts. When all parts reach zero, the object hides itself
 * and hands the target transform and item to the paint manager.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;

public class TimeLeftCtrl : MonoBehaviour {

    [SerializeField]
    private TextMesh timeText;
    [SerializeField]
    private GameObjectTweenAlpha twAlpha;

    private DateTime mEndTime;

    private UnityTimer mTimer;
    private BagItem mItem;
    private Transform mTarTf;

    private int mHours;
    private int mMinutes;
    private int mSeconds;
    /// <summary>
    /// Reset by each SetTime, so a new end time can trigger the finish again.
    /// </summary>
    private bool mFinishAdded;

    void Awake() {
        GameTool.SetTextMeshFont( timeText );
    }

    public void SetData( BagItem item, Transform tarTf ) {
        mItem = item;
        mTarTf = tarTf;
        SetTime( mItem.findEndTime );
    }

    private void SetTime( DateTime end ) {
        mEndTime = end;
        mFinishAdded = false;
        // The timer is created once and reused by later SetData calls.
        if ( mTimer == null ) {
            mTimer = new UnityTimer( 1f );
            mTimer.Elapsed += OnTimeElapsed;
            mTimer.Start();
        }

        // Example: 1 h 5 min 30 s left gives 1, 5, 30. An end time already past gives negative
        // parts, which UpdateTime counts as finished at once.
        mHours = ( int )mEndTime.Subtract( BaseData.nowServerDateTime ).TotalHours;
        mMinutes = ( int )mEndTime.Subtract( BaseData.nowServerDateTime ).TotalMinutes % 60;
        mSeconds = ( int )mEndTime.Subtract( BaseData.nowServerDateTime ).TotalSeconds % 60;

        UpdateTime();

    }

    private void OnTimeElapsed( float delta ) {

        // Seconds borrow from minutes, and minutes borrow from hours. Example: 0:1:0 becomes
        // 0:0:59, and 1:0:0 becomes 0:59:59.
        mSeconds--;
        if ( mSeconds < 0 ) {
            if ( mMinutes > 0 ) {
                mSeconds = 59;
                mMinutes--;
                if ( mMinutes <= 0 ) {
                    mMinutes = 0;
                }
            } else {
                mSeconds = 0;

                if ( mHours > 0 && mHours * 60 % 60 == 0 ) {
                    mHours--;
                    mMinutes = 59;
                    mSeconds = 59;
                }
            }
        }

        UpdateTime();
    }


    private void UpdateTime() {
        if ( mHours > 0 ) {
            // The parts are not zero-padded. Example: 1 h 5 min 7 s shows as "1:5:7".
            this.timeText.text = mHours + ":" + mMinutes + ":" + mSeconds;
        } else {
            this.timeText.text = mMinutes + ":" + mSeconds;
        }

        // This fires once when the time reaches zero, so AddFindFinishTf is called a single time
        // for each end time that is set.
        if ( !mFinishAdded && mMinutes <= 0 && mSeconds <= 0 && mHours <= 0 ) {
            mFinishAdded = true;
            OnTweenAlphaFinish();
            GameHelper.GetPaintMgr().AddFindFinishTf( mTarTf, mItem );
        }
    }

    void OnDestroy() {
        mTimer.Stop();
        mTimer.Dispose();
        mTimer.Elapsed -= OnTimeElapsed;
    }

    public void OnTweenAlphaFinish() {
        gameObject.SetActive( false );
    }

    public void FreshAlpha() {
        gameObject.SetActive( true );
        twAlpha.ResetToBeginning();
        twAlpha.enabled = true;
    }

    /// <summary>
    /// Uses the same zero condition that triggers the finish in UpdateTime.
    /// </summary>
    public bool IsReadyToHarvest() {
        return mMinutes <= 0 && mSeconds <= 0 && !(mHours > 0);
    }
}
