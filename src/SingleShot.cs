/*
 * Fires count balls one at a time, intervalTime apart after a startTime delay. Each ball is aimed
 * at direction plus the accumulated angle plus a random offset within randomDirectionRange. Once
 * firing begins, Update moves the emitter by velocity and turns angle by angularVelocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SingleShot : Shot
{
    public float startTime;
    public GameManager.PowerType powerType;
    public float direction;
    public Vector3 velocity = Vector3.zero;
    public int count = 100;
    public float angularVelocity;
    public float intervalTime = 0.1f;
    public float randomDirectionRange = 10;
    public float speed = 1;

    protected float angle;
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

    float RandomAngleRange(float range) { return Random.Range(-range / 2, range / 2); }

    protected override IEnumerator Routine()
    {
        yield return new WaitForSeconds(startTime);
        updateActive = true;
        for (int i = 0; i < count; i++)
        {
            // When the manager is missing or disabled, no ball is fired, but that turn still
            // counts toward count.
            if (enemyManager != null && enemyManager.isActiveAndEnabled)
            {
                // With the defaults this is direction + angle, plus or minus up to 5 degrees; the
                // random offset is drawn only when a ball is actually fired.
                var direction = this.direction + angle + RandomAngleRange(randomDirectionRange);
                enemyManager.FireShot(powerType, transform.position, direction, speed);
            }
            yield return new WaitForSeconds(intervalTime);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        var rad = (direction + angle - 180) * Mathf.Deg2Rad;
        Gizmos.DrawRay(transform.position, new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0) * 0.2f);

        Gizmos.color = Color.yellow;
        Gizmos.DrawCube(transform.position, Vector3.one * 0.1f);
    }
}
