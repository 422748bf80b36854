// Stand-in for the NGUI interface kit: event delegates, the event camera and the event listener.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A callback that is either a delegate or a method named on a target behaviour.
/// </summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;

    private Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Set(Callback call)
    {
        mCallback = call;
        if (call != null && call.Target is MonoBehaviour)
        {
            target = (MonoBehaviour)call.Target;
            methodName = call.Method.Name;
        }
    }

    /// <summary>
    /// Runs the delegate, or the named parameterless method of the target. False when nothing ran.
    /// </summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(target, null);
                    return true;
                }
            }
        }
        return false;
    }

    private bool Same(Callback call)
    {
        return mCallback != null && mCallback.Equals(call);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            del.Execute();
            // The list may have been changed by the callback.
            if (i >= list.Count)
            {
                break;
            }
            if (list[i] == del)
            {
                i++;
            }
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Same(callback))
            {
                return d;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}

/// <summary>
/// Sends the interface events: the finger's press and drag (the first event camera sends them), the
/// others with Notify; Raycast reports the interface's colliders (those below an event camera)
/// under a screen point.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();
    public static Camera currentCamera;
    public static RaycastHit lastHit;

    private Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null)
            {
                mCam = camera;
            }
            return mCam;
        }
    }

    void Awake()
    {
        list.Add(this);
        if (currentCamera == null)
        {
            currentCamera = cachedCamera;
        }
    }

    void OnDestroy()
    {
        list.Remove(this);
    }

    void Update()
    {
        if (currentCamera == null)
        {
            currentCamera = cachedCamera;
        }
        if (list[0] == this)
        {
            ProcessTouch();
        }
    }

    // The object that the finger went down on, and where the finger was last seen.
    private static GameObject mPressed;
    private static Vector3 mLastPos;

    /// <summary>
    /// The finger's touch, as NGUI sends it: OnPress(true) to the interface's object under the
    /// finger as it goes down, OnDrag(delta) to that object while the finger moves, OnPress(false)
    /// as it lifts.
    /// </summary>
    private static void ProcessTouch()
    {
        Vector3 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            mPressed = Raycast(pos) ? lastHit.collider.gameObject : null;
            mLastPos = pos;
            Notify(mPressed, "OnPress", true);
        }
        if (mPressed == null)
        {
            return;
        }
        if (pos != mLastPos)
        {
            Notify(mPressed, "OnDrag", new Vector2(pos.x - mLastPos.x, pos.y - mLastPos.y));
            mLastPos = pos;
        }
        if (Input.touches.Length == 0)
        {
            Notify(mPressed, "OnPress", false);
            mPressed = null;
        }
    }

    /// <summary>
    /// Sends funcName with obj to the object, as a touch on it would.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Casts a ray from the screen position through each event camera; the nearest of the
    /// colliders below that camera is kept in lastHit, and the camera in currentCamera.
    /// </summary>
    public static bool Raycast(Vector3 inPos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            UICamera uc = list[i];
            if (uc == null || !uc.enabled || !uc.gameObject.activeInHierarchy)
            {
                continue;
            }
            Camera cam = uc.cachedCamera;
            if (cam == null)
            {
                continue;
            }
            foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(inPos), float.PositiveInfinity, cam.cullingMask))
            {
                Transform t = hit.transform;
                while (t != null && t != uc.transform)
                {
                    t = t.parent;
                }
                if (t != null)
                {
                    lastHit = hit;
                    currentCamera = cam;
                    return true;
                }
            }
        }
        return false;
    }
}

/// <summary>
/// Forwards the events that reach its object to delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = null;
        UIEventListener[] found = go.GetComponents<UIEventListener>();
        if (found.Length > 0)
        {
            listener = found[0];
        }
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
