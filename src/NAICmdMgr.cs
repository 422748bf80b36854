/*
 * Maps behavior names to command classes and hands out one command instance per pet name and
 * behavior name, creating the instance on first request. The type table is filled once when the
 * singleton is built. Names missing from the table get the base NAICmdBase type and are added to
 * it, so later lookups find them there. Every lookup rebinds the cached instance to the given pet
 * and to that pet's current AI param before returning it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;


public class NAICmdMgr
{
    private static NAICmdMgr _i;
    /// <summary>
    /// Created on first access; building the instance also fills the type table through Init.
    /// </summary>
    public static NAICmdMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NAICmdMgr();
            }
            return _i;
        }
    }

    //------------------------------------------------------
    // NAICmdMgr
    //------------------------------------------------------
    private NAICmdMgr()
    {
        // Init runs in the constructor, so the table is complete before the first GetAICmd call.
        Init();
    }

    /// <summary>
    ///  petObjName - petAIBehavior - cmd
    /// </summary>
    private Dictionary<string, Dictionary<string, NAICmdBase>> cmdDict = new Dictionary<string, Dictionary<string, NAICmdBase>>();

    /// <summary>
    /// petAIBehavior - cmd类型
    /// </summary>
    private Dictionary<string, Type> cmdTypeDict = new Dictionary<string, Type>();

    // 执行层的行为分析类,分发的统一类
    private void Init()
    {
        // Each mapped type has to derive from NAICmdBase and have a parameterless constructor,
        // because GetAICmd builds it with Activator.CreateInstance and casts the result with as; a
        // type that fails the cast would be cached as null.
        cmdTypeDict["dft"] = typeof(NAICmdBase);                             // 默认
        cmdTypeDict["feed"] = typeof(NAICmdFeed);
        cmdTypeDict["zl_ladabian"] = typeof(NAICmdLadabian);                 // 拉大便
        cmdTypeDict["on_furn"] = typeof(NAICmdOnFurn);
        cmdTypeDict["on_bed"] = typeof(NAICmdOnBed);                         // 睡窝小睡
        cmdTypeDict["off_furn"] = typeof(NAICmdOffFurn);
        cmdTypeDict["goto_screen"] = typeof(NAICmdGotoScreen);               // 收到物品异守屏幕
        cmdTypeDict["gift_goto_screen"] = typeof(NAICmdGiftGotoScreen);      // 收礼物可直接跑
        cmdTypeDict["zl_papingmu"] = typeof(NAICmdPapingmu);                 // 看慢慢移动的物品，趴镜子
        cmdTypeDict["run_circle"] = typeof(NAICmdRunCircle);                 // 围着小屋圈小跑，用于学跑步后的提示动作
        cmdTypeDict["sick"] = typeof(NAICmdSick);                            // 生病
        cmdTypeDict["sleep"] = typeof(NAICmdSleep);                          // 深睡觉
        cmdTypeDict["move"] = typeof(NAICmdMove);                            // 移动
        cmdTypeDict["follow"] = typeof(NAICmdFollow);                        // 随鼠标移动
        cmdTypeDict["follow_item"] = typeof(NAICmdFollowItem);               // 随指定物品移动
        cmdTypeDict["follow_item_ai"] = typeof(NAICmdFollowItemAI);          // 随AI指定物品移动
        cmdTypeDict["ia_with_no_paint"] = typeof(NAICmdIAWithNoPaint);       // 切响应行为间隙
        cmdTypeDict["view_play_ball"] = typeof(NAICmdViewPlayBall);          // 看球类玩具
        cmdTypeDict["view_bath"] = typeof(NAICmdViewBath);                   // 无法洗时看水
        cmdTypeDict["take"] = typeof(NAICmdTake);                            // --- 叼
        cmdTypeDict["roll"] = typeof(NAICmdRoll);                            // --- 打滚
        cmdTypeDict["ia_start"] = typeof(NAICmdInterStart);                  // 互动开始 - 跟ia只有行为的区别
        cmdTypeDict["ia"] = typeof(NAICmdInterIA);                           // 互动IA - 跟ia只有行为的区别
        cmdTypeDict["ia_hello"] = typeof(NAICmdInterHello);                  // 朝向玩家
        cmdTypeDict["ia_hello_to"] = typeof(NAICmdInterHelloTo);             // 跳到玩家面部后跳回
        cmdTypeDict["ia_smell"] = typeof(NAICmdInterSmell);                  // 朝物品
        cmdTypeDict["ia_smell_to"] = typeof(NAICmdInterSmellTo);             // 跳到物品上后跳回
        cmdTypeDict["ia_food"] = typeof(NAICmdInterFood);                    // 收食物
        cmdTypeDict["ia_water"] = typeof(NAICmdInterWater);                  // 收水
        cmdTypeDict["ia_zhuanquan"] = typeof(NAICmdInterZhuanquan);          // 原地转
        cmdTypeDict["ia_zhuanquan_to"] = typeof(NAICmdInterZhuanquanTo);     // 玩家头顶转后跳回
        cmdTypeDict["ia_renli"] = typeof(NAICmdInterRenli);                  // 人立，头朝上
        cmdTypeDict["ia_renli_to"] = typeof(NAICmdInterRenliTo);             // 前爪够玩家
        cmdTypeDict["ia_lick"] = typeof(NAICmdInterLick);                    // 舔地面
        cmdTypeDict["ia_lick_to"] = typeof(NAICmdInterLickTo);               // 从爪缝中舔到面部
        cmdTypeDict["ia_intimate"] = typeof(NAICmdInterIntimate);            // 原地亲昵
        cmdTypeDict["ia_intimate_to"] = typeof(NAICmdInterIntimateTo);       // 亲昵玩家脸颊
        cmdTypeDict["ia_hug"] = typeof(NAICmdInterHug);                      // 抱主人
        cmdTypeDict["ia_hug_to"] = typeof(NAICmdInterHugTo);                 // 跳起来；先跳到玩家面部抱后转身再跳回
        cmdTypeDict["ia_bite"] = typeof(NAICmdInterBite);                    // 朝玩家龇牙
        cmdTypeDict["ia_bite_to"] = typeof(NAICmdInterBiteTo);               // 跳到玩家脸上
        cmdTypeDict["ia_fight"] = typeof(NAICmdInterFight);                  // 原地计较
        cmdTypeDict["ia_fight_to"] = typeof(NAICmdInterFightTo);             // 跳起掐上玩家面部
        cmdTypeDict["ia_frighten"] = typeof(NAICmdInterFrighten);            // 胆小原地退后
        cmdTypeDict["ia_frighten_to"] = typeof(NAICmdInterFrightenTo);       // 吓得往玩家脸上跳
        cmdTypeDict["follow_frisbee"] = typeof(NAICmdFollowFrisbee);         // 跟着飞碟
        cmdTypeDict["hd_renli_zuoyi_2"] = typeof(NAICmdInterBaiNian);        // 拜年
    }

    /// <summary>
    /// An unknown behavior name falls back to NAICmdBase and is written into the type table, so the
    /// table grows with every new name requested.
    /// </summary>
    public NAICmdBase GetAICmd(NNPetAI pet, string behavior)
    {
        Type cmdType = null;
        if (cmdTypeDict.ContainsKey(behavior))
        {
            cmdType = cmdTypeDict[behavior];
        }
        else
        {
            cmdType = typeof(NAICmdBase);
            cmdTypeDict[behavior] = cmdType;
        }
        
        // Instances are keyed by pet.name, so two pets with the same name share every command
        // object.
        string objName = pet.name;
        if(!cmdDict.ContainsKey(objName))
        {
            cmdDict[objName] = new Dictionary<string, NAICmdBase>();
        }
        if (!cmdDict[objName].ContainsKey(behavior))
        {
            // Each instance is created once per pet name and behavior, and later calls return the
            // same object, so state kept in a command survives across plays of that behavior.
            cmdDict[objName][behavior] = Activator.CreateInstance(cmdType) as NAICmdBase;
        }
        // These fields are reassigned on every lookup, so a command always points at the pet
        // passed in most recently and at its curPetAIParam at call time; a reference held from an
        // earlier call sees these updates as well.
        cmdDict[objName][behavior].behavior = behavior;
        cmdDict[objName][behavior].pet = pet;
        cmdDict[objName][behavior].curParam = pet.curPetAIParam;

        return cmdDict[objName][behavior];
    }
}
