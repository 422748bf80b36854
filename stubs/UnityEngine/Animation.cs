// Stand-in for the Unity engine: Animation and its states; clips keep their names and settings, nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float weight;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        public int layer;
        public AnimationBlendMode blendMode;
        internal readonly List<Transform> mixingTransforms = new List<Transform>();

        /// <summary>
        /// The recursive flag is ignored: only the given transform is recorded, and it has no
        /// effect on anything.
        /// </summary>
        public void AddMixingTransform(Transform mix, bool recursive)
        {
            mixingTransforms.Add(mix);
        }

        public float length { get { return clip == null ? 0f : clip.length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states)
                {
                    if (s.name == name)
                    {
                        return s;
                    }
                }
                if ((object)go == null || !go.placeholder)
                {
                    return null;
                }
                // The missing model had its clips: a placeholder has any clip asked for, a second
                // long, as a model's clip has a length.
                AnimationState added = new AnimationState();
                added.name = name;
                added.clip = new AnimationClip();
                added.clip.name = name;
                added.clip.length = 1f;
                states.Add(added);
                return added;
            }
        }

        /// <summary>
        /// No state's time ever advances here, so a played clip stays playing until it is stopped,
        /// even one that Unity would end after its length.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states)
                {
                    if (s.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                return false;
            }
            foreach (AnimationState o in states)
            {
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer))
                {
                    o.enabled = false;
                }
            }
            s.enabled = true;
            s.weight = 1f;
            s.time = 0f;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fade length is ignored: the clip takes over at once instead of blending in over that
        /// time as in Unity.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
            {
                s.enabled = false;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.enabled = false;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToArray().GetEnumerator();
        }
    }
}
