/*
 * Fires count single balls, one every intervalTime seconds after a startTime delay. Each ball is
 * aimed at direction plus the accumulated angle plus a random spread, and every ball that FireShot
 * returns gets this component's gravity vector. Update drifts the emitter and turns angle once
 * firing starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GravityShot : Shot
{
    public float startTime;
    public GameManager.PowerType powerType;
    public Vector3 velocity = Vector3.zero;
    public int count = 100;
    public float angularVelocity;
    public float intervalTime = 0.1f;
    public float direction = 270f;
    public float randomDirectionRange = 10;
    public float speed = 2;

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

    public Vector3 gravity = new Vector3(0, -4, 0);

    /// <summary>
    /// Returns a uniform offset centred on zero: a range of 10 gives values from -5 to 5.
    /// </summary>
    float RandomAngleRange(float range) { return Random.Range(-range / 2, range / 2); }

    protected override IEnumerator Routine()
    {
        yield return new WaitForSeconds(startTime);
        updateActive = true;
        for (int i = 0; i < count; i++)
        {
            // The local direction hides the field; with the defaults this is 270 + angle, plus or
            // minus up to 5 degrees.
            var direction = this.direction + angle + RandomAngleRange(randomDirectionRange);
            if (enemyManager != null && enemyManager.isActiveAndEnabled)
            {
                var ball = enemyManager.FireShot(powerType, transform.position, direction, speed);
                // FireShot may hand back null, so gravity is set only on a ball that was created.
                if (ball != null)
                {
                    ball.gravity = gravity;
                }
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
