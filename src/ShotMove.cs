/*
 * Moves an emitter back and forth between its starting local position and moveTarget, taking time
 * seconds each way. Start zeroes the velocity of any SingleShot, GravityShot, CircleShot or
 * WayShot on the same object, so their own drift does not fight this motion. Update then runs
 * whichever phase m_task currently holds.
 */
using UnityEngine;

public class ShotMove : MonoBehaviour
{
    [SerializeField]
    Vector3 moveTarget = Vector3.zero;
    [SerializeField]
    float time = 3.0f;

    Shot m_shot;
    /// <summary>
    /// Holds MoveTask or MoveBackTask; it stays null until Start, so Update does nothing before
    /// then.
    /// </summary>
    System.Action m_task;
    Vector3 m_firstPositon;
    float startTime;

    void Awake()
    {
    }

    void Start()
    {
        startTime = Time.timeSinceLevelLoad;
        m_firstPositon = transform.localPosition;
        SetVelocity(Vector3.zero);
        m_task = MoveTask;

    }

    void Update()
    {
        if (m_task != null)
        {
            m_task();
        }
    }

    void MoveTask()
    {
        var nowtime = Time.timeSinceLevelLoad - startTime;

        if (nowtime > time)
        {
            transform.localPosition = moveTarget;
        }
        // With time 3, one and a half seconds in gives r = 0.5, halfway; Vector3.Lerp clamps any r
        // above 1 to the end point.
        var r = nowtime / time;
        transform.localPosition = Vector3.Lerp(m_firstPositon, moveTarget, r);

        // Within 0.1 of the target the phase flips and the clock restarts, so the return leg
        // begins from zero.
        if (Vector3.Distance(transform.localPosition, moveTarget) <= 0.1f)
        {
            startTime = Time.timeSinceLevelLoad;
            m_task = MoveBackTask;
        }

    }

    void MoveBackTask()
    {
        var nowtime = Time.timeSinceLevelLoad - startTime;

        if (nowtime > time)
        {
            transform.localPosition = moveTarget;
        }

        var r = nowtime / time;
        transform.localPosition = Vector3.Lerp(moveTarget, m_firstPositon, r);

        if (Vector3.Distance(transform.localPosition, m_firstPositon) <= 0.1f)
        {
            startTime = Time.timeSinceLevelLoad;
            m_task = MoveTask;
        }
    }

    Vector3 GetVelocity()
    {
        var single = GetComponent<SingleShot>();
        if (single != null)
        {
            return single.velocity;
        }

        var gravity = GetComponent<GravityShot>();
        if (gravity != null)
        {
            return gravity.velocity;
        }

        var circle = GetComponent<CircleShot>();
        if (circle != null)
        {
            return circle.velocity;
        }

        var way = GetComponent<WayShot>();
        if (way != null)
        {
            return way.velocity;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Writes to every shot component present, not just the first one found.
    /// </summary>
    void SetVelocity(Vector3 velocity)
    {
        var single = GetComponent<SingleShot>();
        if (single != null)
        {
            single.velocity = velocity;
        }

        var gravity = GetComponent<GravityShot>();
        if (gravity != null)
        {
            gravity.velocity = velocity;
        }

        var circle = GetComponent<CircleShot>();
        if (circle != null)
        {
            circle.velocity = velocity;
        }

        var way = GetComponent<WayShot>();
        if (way != null)
        {
            way.velocity = velocity;
        }
    }
}
