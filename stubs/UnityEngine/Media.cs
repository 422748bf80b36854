// Stand-in for the Unity engine: meshes, skinned renderers, particles, text meshes, curves, layers and other scene parts; they keep their settings, nothing is drawn or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Sub-mesh and vertex counts are the only geometry state a mesh keeps, and combining just sums
    /// the vertex counts of the source meshes that are present. The other types hold settings for
    /// callers to read back. LayerMask keeps one shared name table that grows as names are asked
    /// for.
    /// </summary>
    public class Mesh : Object
    {
        private int mSubMeshCount = 1;
        private int mVertexCount;

        public int subMeshCount { get { return mSubMeshCount; } set { mSubMeshCount = value; } }
        public int vertexCount { get { return mVertexCount; } }

        // Blank meshes have no vertices; only the sub-mesh bookkeeping is combined.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            // Unity merges the real vertex and index data, and when useMatrices is true it moves
            // each source by its instance's transform; this stub only sets the counts and ignores
            // useMatrices. For example, three instances with mergeSubMeshes false give three
            // sub-meshes.
            mSubMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
            mVertexCount = 0;
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh != null)
                {
                    mVertexCount += ci.mesh.vertexCount;
                }
            }
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
    }

    public enum SkinQuality
    {
        Auto = 0,
        Bone1 = 1,
        Bone2 = 2,
        Bone4 = 4
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Unity's mesh getter makes and returns a copy that belongs to this filter alone, but here
        /// it returns sharedMesh itself, so changes made through it reach every holder of that
        /// mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public Mesh sharedMesh;
        public SkinQuality quality;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class CharacterController : Collider
    {
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Collision
    {
        public Collider collider;

        public GameObject gameObject { get { return (object)collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
    }

    public class ParticleSystem : Component
    {
        private bool playing;
        private bool paused;

        public float emissionRate = 10f;
        public bool enableEmission = true;
        public bool loop = true;
        public int maxParticles = 1000;
        public float startDelay;
        public float startLifetime = 5f;

        public bool isPlaying { get { return playing; } }
        public bool isPaused { get { return paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            playing = false;
            paused = true;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEmission = 50f;
        public float maxEmission = 50f;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public float characterSize = 1f;
        public int fontSize;
        public Color color = Color.white;
    }

    public class AudioListener : Behaviour
    {
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    // Hermite curve through its keys, as the engine evaluates it.
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 0;
            while (i < keys.Length - 2 && time > keys[i + 1].time)
            {
                i++;
            }
            Keyframe k0 = keys[i];
            Keyframe k1 = keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
        }
    }

    // The built-in layers; the project's own layer names get the free numbers from 8 up as they are first asked for.
    public struct LayerMask
    {
        private static readonly List<string> names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.value = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            // In Unity an undefined name gives -1, but here it is added to the table, up to 32
            // entries, and its new index is returned.
            int n = names.IndexOf(layerName);
            if (n < 0 && names.Count < 32)
            {
                names.Add(layerName);
                n = names.Count - 1;
            }
            return n;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < names.Count ? names[layer] : "";
        }
    }
}
