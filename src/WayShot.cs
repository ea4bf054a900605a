/*
 * Fires count volleys, intervalTime apart after a startTime delay. Each volley passes nWay, the
 * base heading direction + angle and directionRange to EnemyManager.WayDirShot, which lays out the
 * balls. No random offset is added here, so the heading changes only as angularVelocity turns
 * angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WayShot : Shot
{
    public float startTime;
    public GameManager.PowerType powerType;
    public float direction;
    public Vector3 velocity = Vector3.zero;
    public int count = 100;
    public float angularVelocity;
    public float intervalTime = 0.1f;
    public int nWay = 3;
    public float directionRange = 10;
    public float speed = 1;

    protected float angle;
    /// <summary>
    /// Turns true once startTime has passed; until then Update neither moves the emitter nor turns
    /// angle.
    /// </summary>
    protected bool updateActive = false;

    void Update()
    {
        if (!updateActive)
        {
            return;
        }
        transform.position += velocity * Time.deltaTime;
        angle += angularVelocity * Time.deltaTime;
    }

    protected override IEnumerator Routine()
    {
        yield return new WaitForSeconds(startTime);
        updateActive = true;
        for (int i = 0; i < count; i++)
        {
            if (enemyManager != null && enemyManager.isActiveAndEnabled)
            {
                enemyManager.WayDirShot(powerType, transform.position, nWay, direction + angle, directionRange, speed);
            }
            yield return new WaitForSeconds(intervalTime);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // The gizmo ray is 0.2 units long and points 180 degrees away from direction + angle.
        var rad = (direction + angle - 180) * Mathf.Deg2Rad;
        Gizmos.DrawRay(transform.position, new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0) * 0.2f);

        Gizmos.color = Color.yellow;
        Gizmos.DrawCube(transform.position, Vector3.one * 0.1f);
    }
}
