/*
 * Empty manager class with only a no-argument constructor.
 */
using UnityEngine;

public class ItemDescriptionMgr
{
    public ItemDescriptionMgr()
    {

    }
}
