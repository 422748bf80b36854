/*
 * Weighted random entries that pair a behavior or interaction type with an integer Weight. BaseAI
 * draws its random behavior from RandomAIBehavObj entries.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class RandomAIBehavObj : RandomObject
{
    public RandomAIBehavObj(RandomAIBehavType type, int weight)
    {
        Type = type;
        Weight = weight;
    }

    public RandomAIBehavType Type { get; set; }
}

public class RandomIATypeObj : RandomObject
{
    public RandomIATypeObj(RandomIAType type, int weight)
    {
        Type = type;
        Weight = weight;
    }

    public RandomIAType Type { get; set; }
}
