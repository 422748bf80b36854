using UnityEngine;

/// <summary>
/// Walks the pet to a target: Move sets the target, speed and arrival callback, Repath plans
/// anew, Stop ends the walk and calls m_callBack with m_param. No obstacles are known here, so
/// the path is the straight line on the ground.
/// </summary>
public class PetAIPath : MonoBehaviour
{
    public const float END_DISTANCE = 0.5f;

    public bool canMove = true;
    public CallFunc m_callBack;
    public object m_param;

    private Transform target;
    private float speed;
    private Vector3 destPos;
    private bool moving;

    public void Move(Transform target, float speed, CallFunc callBack, object param)
    {
        this.target = target;
        this.speed = speed;
        m_callBack = callBack;
        m_param = param;
        moving = target != null;
    }

    public void Repath()
    {
        if (target != null)
        {
            destPos = target.position;
            destPos.y = transform.position.y;
        }
    }

    public void Stop()
    {
        moving = false;
        target = null;
        CallFunc call = m_callBack;
        object param = m_param;
        m_callBack = null;
        m_param = null;
        if (call != null)
        {
            call(param);
        }
    }

    void Update()
    {
        if (!moving || !canMove)
        {
            return;
        }
        Repath();
        Vector3 pos = transform.position;
        Vector3 dir = destPos - pos;
        if (dir.magnitude <= END_DISTANCE)
        {
            Stop();
            return;
        }
        Vector3 step = dir.normalized * speed * Time.deltaTime;
        if (step.magnitude > dir.magnitude)
        {
            step = dir;
        }
        transform.position = pos + step;
        transform.forward = dir.normalized;
    }
}
