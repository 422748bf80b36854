// Stand-in for the Unity engine: cameras, renderers, colliders, rigid bodies, rays and physics queries (rays hit colliders' bounds).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 mOrigin;
        private Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            mOrigin = origin;
            mDirection = direction.normalized;
        }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

        public Vector3 GetPoint(float distance)
        {
            return mOrigin + mDirection * distance;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
    }

    // A ray hits the enabled colliders of active objects by their bounds (a box along the axes),
    // nearest first, within the distance and the layer mask; one that starts inside a collider
    // does not hit it. The overloads without a mask leave out the layer "Ignore Raycast" (2).
    public static class Physics
    {
        private const int DefaultLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo, distance, DefaultLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultLayers);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    Collider col = c as Collider;
                    RaycastHit hit;
                    if ((object)col != null && col.enabled && Hit(col, ray, out hit) && hit.distance <= distance)
                    {
                        hits.Add(hit);
                    }
                }
            }
            // Hits are sorted nearest first here; Unity's RaycastAll gives its hits in no set
            // order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Where the ray enters the collider's bounds: the entry face's normal, the distance to it.
        private static bool Hit(Collider col, Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = col.bounds;
            float near = 0f;
            float far = float.PositiveInfinity;
            Vector3 normal = Vector3.zero;
            bool enters = false;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis];
                float d = ray.direction[axis];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < b.min[axis] || o > b.max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (b.min[axis] - o) / d;
                float t2 = (b.max[axis] - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    enters = true;
                    normal = Vector3.zero;
                    normal[axis] = d > 0 ? -1f : 1f;
                }
                far = Math.Min(far, t2);
                if (near > far)
                {
                    return false;
                }
            }
            if (!enters)
            {
                return false;
            }
            hit.point = ray.GetPoint(near);
            hit.normal = normal;
            hit.distance = near;
            hit.collider = col;
            return true;
        }
    }

    // Projection math is real; nothing is rendered.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

        // The enabled camera tagged MainCamera, if any.
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in EngineLoop.objects.ToArray())
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in go.components)
                    {
                        if (c is Camera && ((Camera)c).enabled)
                        {
                            list.Add((Camera)c);
                        }
                    }
                }
                return list.ToArray();
            }
        }

        private float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(v.z);
            if (h == 0f)
            {
                return new Vector3(0.5f, 0.5f, v.z);
            }
            return new Vector3(v.x / (h * aspect) * 0.5f + 0.5f, v.y / h * 0.5f + 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 v = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x - rect.x * Screen.width) / Math.Max(1, pixelWidth), (position.y - rect.y * Screen.height) / Math.Max(1, pixelHeight), position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
            {
                return new Ray(near, transform.forward);
            }
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }

    public class Renderer : Component
    {
        private Material[] mShared = new Material[0];
        private bool instanced;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return mShared.Length > 0 ? mShared[0] : null; }
            set
            {
                mShared = new Material[] { value };
                instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mShared.Clone(); }
            set
            {
                mShared = (Material[])value.Clone();
                instanced = false;
            }
        }

        // The first use gives this renderer its own copies of its materials.
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    if (mShared.Length == 0)
                    {
                        mShared = new Material[] { new Material(Shader.Find("Diffuse")) };
                    }
                    for (int n = 0; n < mShared.Length; n++)
                    {
                        mShared[n] = mShared[n] == null ? null : new Material(mShared[n]);
                    }
                    instanced = true;
                }
                return (Material[])mShared.Clone();
            }
            set
            {
                mShared = (Material[])value.Clone();
                instanced = true;
            }
        }

        public Material material
        {
            get { return materials[0]; }
            set
            {
                mShared = new Material[] { value };
                instanced = true;
            }
        }

        /// <summary>
        /// These bounds are an empty box at the position and isVisible is always false, where
        /// Unity's bounds enclose the rendered mesh and isVisible tells whether any camera sees it.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public bool isVisible { get { return false; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Collider()
        {
            Simulation.Add(this);
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            // Rotation is left out: the box is the size times the lossy scale, centred on the
            // transformed centre, while Unity's bounds enclose the rotated box, so a turned
            // collider is hit as if it were not turned.
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
        }
    }

    // A force changes its velocity; the fixed step (Simulation) moves it.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;
        public float mass = 1f;
        public float drag;

        public Rigidbody()
        {
            Simulation.Add(this);
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            // The velocity changes at once in every mode, so a script reads the new velocity
            // straight after the call; in Unity the change shows only after the next physics step.
            // For Force mode with mass 2 and a fixed step of 0.02, a force of 10 along x adds 10 ×
            // 0.02 / 2 = 0.1 to velocity.x.
            if (mode == ForceMode.Impulse)
            {
                velocity += force / Mathf.Max(mass, 1e-7f);
            }
            else if (mode == ForceMode.VelocityChange)
            {
                velocity += force;
            }
            else if (mode == ForceMode.Acceleration)
            {
                velocity += force * Time.fixedDeltaTime;
            }
            else
            {
                velocity += force * Time.fixedDeltaTime / Mathf.Max(mass, 1e-7f);
            }
        }
    }

    public struct Bounds
    {
        private Vector3 mCenter;
        private Vector3 mExtents;

        public Bounds(Vector3 center, Vector3 size)
        {
            mCenter = center;
            mExtents = size * 0.5f;
        }

        public Vector3 center { get { return mCenter; } set { mCenter = value; } }
        public Vector3 size { get { return mExtents * 2f; } set { mExtents = value * 0.5f; } }
        public Vector3 min { get { return mCenter - mExtents; } }
        public Vector3 max { get { return mCenter + mExtents; } }

        public bool Contains(Vector3 point)
        {
            Vector3 a = min;
            Vector3 b = max;
            return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
        }

        public bool Intersects(Bounds bounds)
        {
            return min.x <= bounds.max.x && max.x >= bounds.min.x && min.y <= bounds.max.y && max.y >= bounds.min.y && min.z <= bounds.max.z && max.z >= bounds.min.z;
        }
    }
}
