/*
 * Keeps one instance across scene loads: the first to wake is kept alive through loads, and any
 * later copy destroys its own object at once.
 */
using UnityEngine;

public class ImmortalObjects : MonoBehaviour
{
    private static ImmortalObjects ins;

    private void Awake()
    {
        if (ins == null)
        {
            ins = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
}
