/*
 * Holds shared constants for the pet AI: resource paths of four XML configuration files, sentinel
 * values for missing action and state ids, three mode values that are each a distinct single bit,
 * and a queue limit.
 */
using UnityEngine;

public class AIConstants
{
    public const string XML_AI = "xml/newAI/cfg_ai";
    public const string XML_ANIMATION = "xml/newAI/cfg_aianimation";
    public const string XML_ACTION = "xml/newAI/cfg_aiaction";
    public const string XML_STATE = "xml/newAI/cfg_aistate";


    //invalid 
    public const int INVALID_ACTION_ID = -1;
    public const int INVALID_STATE_ID = -1;
    public const string INVALID_AI_KEY = "";

    //state(action)_mode
    public const int MODE_START = 4;
    public const int MODE_LOOP = 2;
    public const int MODE_END = 1;

    public const int DRESSS_QUEUE_MAX_COUNT = 2;  //每个部位衣服队列数量
}
