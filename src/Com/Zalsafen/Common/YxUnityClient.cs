/*
 * Scene-persistent MonoBehaviour that YxClient creates to host its coroutines.
 */
using UnityEngine;

namespace Com.Zalsafen.Common
{
    public class YxUnityClient : MonoBehaviour
    {
        public YxClient client;

        public void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
