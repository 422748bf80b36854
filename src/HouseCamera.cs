/*
 * Eases a house camera toward target x and y positions with SmoothDamp, step by step in Update.
 * The Move and Revert overrides only set a target and a smoothing time and raise isMoveX or
 * isMoveY. Update then moves the transform until it is within one unit of the target. Start and
 * OnEnable record the current position as the initial one that InitPosi restores, and InitPosi
 * also fixes the vertical range.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class HouseCamera : BaseCam
{
    public float initX;
    public float initY;
    public bool isInit;

    //init相关
    public float moveX;//移动到的x的值
    public bool isMoveX;
    public float moveTimeX;
    public float moveSpeedX;

    public float moveY;//移动到的y的值
    public float minY;
    public float maxY;
    public bool isMoveY;
    public float moveTimeY;
    public float moveSpeedY;

    public void Start()
    {
        isInit = true;
        initX = transform.position.x;
        initY = transform.position.y;
        Init();
        if (GameBridge.yxClient != null && GameBridge.yxClient.IsEnterGame)
        {
            SwitchMusic(Location.Lobby);
        }
    }

    /// <summary>
    /// Same set-up as Start; moveX is also reset to the current x, so any leftover horizontal move
    /// stops on the next frame.
    /// </summary>
    void OnEnable()
    {
        isInit = true;
        initX = transform.position.x;
        initY = transform.position.y;
        Init();
        if (GameBridge.yxClient != null && GameBridge.yxClient.IsEnterGame)
        {
            SwitchMusic(Location.Lobby);
        }
        moveX = transform.position.x;
    }


    public void Update()
    {
        if (isMoveX)
        {
            MoveX();
        }

        if (isMoveY)
        {
            MoveY();
        }
    }

    private void MoveX()
    {
        float x = transform.position.x;
        // Within one unit the move ends: the target snaps to the current x, and the SmoothDamp
        // velocity is cleared so the next move starts from rest.
        if (Mathf.Abs(x - moveX) < 1f)
        {
            isMoveX = false;
            moveSpeedX = 0f;
            moveX = x;
        }
        else
        {
            float val = Mathf.SmoothDamp(x, moveX, ref moveSpeedX, moveTimeX);
            Vector3 pos = transform.position;
            pos.x = val;
            transform.position = pos;

        }
    }

    private void MoveY()
    {
        float y = transform.position.y;
        if (Mathf.Abs(y - moveY) < 1f)
        {
            isMoveY = false;
            moveSpeedY = 0f;
            moveY = y;
        }
        else
        {
            float val = Mathf.SmoothDamp(y, moveY, ref moveSpeedY, moveTimeY);
            Vector3 pos = transform.position;
            pos.y = val;
            transform.position = pos;

        }
    }


    public override void InitPosi()
    {
        if (!isInit)
        {
            return;
        }

        Vector3 pos = transform.position;
        pos.x = initX;
        pos.y = initY;
        transform.position = pos;

        moveX = initX;
        moveY = initY;

        // Vertical moves are clamped to between 6 below and 17 above the initial y; with initY 10
        // the range is 4 to 27.
        minY = moveY - 6;
        maxY = moveY + 17;

    }

    public override void MoveX(float delta)
    {
        MoveX2(moveX + delta);
        // This runs after MoveX2, which writes 0.3, so delta moves ease in 0.2 seconds while
        // direct targets use 0.3.
        moveTimeX = .2f;
    }

    public override void MoveX2(float tar)
    {
        moveX = House.i.ValidScopeX(tar,15);
        isMoveX = true;
        moveTimeX = 0.3f;
    }

    public override void RevertX()
    {
        float val = House.i.ValidScopeX(moveX,-10);
        // Moves only when ValidScopeX with -10 changes the current target; otherwise any running
        // move carries on.
        if (val == moveX)
        {
            return;
        }

        MoveX2(val);
    }

    public override void MoveY(float delta)
    {
        MoveY2(moveY + delta);
        moveTimeY = .2f;
    }

    public override void MoveY2(float tar)
    {
        // minY and maxY are written in InitPosi, so the clamp range follows the last reset
        // position.
        moveY = Mathf.Clamp(tar, minY, maxY);
        isMoveY = true;
        moveTimeY = 0.3f;
    }

    public override void RevertY()
    {
    }
}
