/*
 * Helpers for layers, tags and pet movement. LayerTool converts between Unity layer names and ids,
 * and it applies a layer or a tag to a transform and each of its descendants by depth-first
 * recursion. NNPetAIUtils sends a pet AI toward a point in three steps: it sets the target,
 * attaches a callback and a parameter to the pet's "move" command, and then plays that behavior.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Tool
{
    public static class LayerTool
    {
        /// <summary>
        /// Unity has 32 layers, so CheckIdValid accepts only ids 0 to 31.
        /// </summary>
        public const int LAYER_CNT = 32;
        public const int INVALID_LAYER_ID = -1;

        //获取层级ID
        public static int GetLayerId(string layerName)
        {
            // Unity returns -1 for a name that is not defined, which is the same value as
            // INVALID_LAYER_ID.
            return LayerMask.NameToLayer(layerName);
        }
        //获取层级名称
        public static string GetLayerName(int layerId)
        {
            // An out-of-range id such as -1 or 32 returns an empty string and never reaches
            // LayerMask.
            if (!CheckIdValid(layerId))
            {
                return string.Empty;
            }
            return LayerMask.LayerToName(layerId);
        }

        private static bool CheckIdValid(int layerId)
        {
            return layerId >= 0 && layerId < LAYER_CNT;
        }

        //把一个物体的层级名称设置为layerName
        public static void SetLayer(GameObject go, string layerName)
        {
            SetLayer(go.transform, layerName);
        }

        public static void SetLayer(Transform tf, string layerName)
        {
            int layer = GetLayerId(layerName);
            SetLayer(tf, layer);
        }

        /// <summary>
        /// The root is set first and then each child is handled recursively, so the whole subtree
        /// ends on the same layer.
        /// </summary>
        public static void SetLayer(Transform tf, int layer)
        {
            tf.gameObject.layer = layer;

            int childCnt = tf.childCount;
            if (childCnt == 0)
            {
                return;
            }

            Transform child;
            for (int i = 0; i < childCnt; i++)
            {
                child = tf.GetChild(i);
                SetLayer(child, layer);
            }
        }
        //设置一个物体的tag为指定tag
        public static void SetTag(Transform tf, string tag)
        {
            tf.gameObject.tag = tag;

            int childCnt = tf.childCount;
            if (childCnt == 0)
            {
                return;
            }
            Transform child;
            for (int i = 0; i < childCnt; i++)
            {
                child = tf.GetChild(i);
                SetTag(child,tag);
            }
        }
    }

    public class NNPetAIUtils
    {
        public static void RunToTargetPosition(NNPetAI petAI, Vector3 tarPos, CallFunc callBack, object param = null)
        {
            if (null == petAI)
            {
                DebugTool.LogError("=============================RunToTargetPosition PETAI是空的");
                return;
            }
            // Only x and z come from tarPos, and y keeps the pet's current local height. For
            // example, tarPos (3, 5, 2) with local y 0 gives (3, 0, 2).
            Vector3 pos = new Vector3(tarPos.x, petAI.transform.localPosition.y, tarPos.z); // 保证 Y轴不变化
            petAI.SetTarget(pos);



            NAICmdBase cmd = NAICmdMgr.i.GetAICmd(petAI, "move");
            // The callback and its parameter are stored on the move command before the behavior
            // starts, as a two-element array in that order.
            cmd.target = new object[] { callBack, param };
            NAIUtils.PlayBehavior(petAI, "move", null, null);
        }
    }
}
