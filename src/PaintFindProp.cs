/*
 * Plain record of id, level, cost, minutes and harvest values.
 */
using UnityEngine;

public class PaintFindProp
{
    public int id;
    public int level;
    public int cost;
    public int minutes;
    public int harvest;
}
