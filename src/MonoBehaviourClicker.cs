/*
 * Abstract base for clickable components. OnClick goes ahead only while UILocker.IsLocked is
 * false, and then calls the overridable OnClick_Lock; PlayAudio and AudioName are overridable
 * hooks.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public abstract class MonoBehaviourClicker : MonoBehaviour
{

    protected MonoBehaviourClicker()
    {
    }

    public virtual void OnClick_Lock()
    {
    }

    public virtual bool PlayAudio()
    {
        return true;
    }

    public virtual string AudioName()
    {
      return  "audio/sound_effect/button"; 
    }

    private void OnClick()
    {
        if (!UILocker.IsLocked())
        {
             if (PlayAudio())
             {
             }
            OnClick_Lock();
        }
    }
}
