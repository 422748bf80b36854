/*
 * Base class for track items. It holds the track id, index and RaceItem type that collision
 * handlers read, plus the isMove and hasGetSpeed flags that moving pickups check in Update.
 * SetMoveTime starts a coroutine that sets isMove after a delay. RaceChest uses this to release
 * spawned rewards one after another.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Tool;

public class RaceBaseItem : ItemBaseFG
{

    [HideInInspector]
    public int trackId = 0;

    [HideInInspector]
    public bool isMove = false;

    [HideInInspector]
    public int idx = 0;

    [HideInInspector]
    public RaceItem type;
    
    /// <summary>
    /// Lets a moving subclass work out its flight vector only once per move.
    /// </summary>
    [HideInInspector]
    public bool hasGetSpeed = false;

    public void SetMoveTime(float delay)
    {
        StartCoroutine(Move(delay));
    }

    IEnumerator Move(float delay)
    {
        yield return new WaitForSeconds(delay);
        isMove = true;
    }

    /// <summary>
    /// Maps 0 to 10 onto RaceItem values. Any other index leaves type unchanged.
    /// </summary>
    public void SetRaceItemType(int idx)
    {
        if (idx == 0)
        {
            type = RaceItem.XIANGJIAO;
        }
        else if (idx == 1)
        {
            type = RaceItem.KUALAN;
        }
        else if (idx == 2)
        {
            type = RaceItem.JIASUDIAN;
        }
        else if (idx == 3)
        {
            type = RaceItem.JIASUBIAO;
        }
        else if (idx == 4)
        {
            type = RaceItem.JINBI;
        }
        else if (idx == 5)
        {
            type = RaceItem.YINBI;
        }
        else if (idx == 6)
        {
            type = RaceItem.TONGBI;
        }
        else if (idx == 7)
        {
            type = RaceItem.GUTOU;
        }
        else if (idx == 8)
        {
            type = RaceItem.NENGLIANG;
        }
        else if (idx == 9)
        {
            type = RaceItem.HUDUN;
        }
        else if (idx == 10)
        {
            type = RaceItem.BAOXIANG;
        }
    }
}
