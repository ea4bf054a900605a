/*
 * Emits rings of balls through the EnemyManager handed to StartRoutine. After startTime seconds,
 * Routine fires count rings spaced intervalTime apart. Each ring has numBalls balls placed radius
 * away from the centre. From then on Update drifts the object by velocity and turns angle by
 * angularVelocity, so later rings start from a moved centre and a turned heading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 円状のShot
/// </summary>
public class CircleShot : Shot
{
    public float startTime;
    public GameManager.PowerType powerType;
    public float direction;
    public float angularVelocity;
    public Vector3 velocity = Vector3.zero;
    public float intervalTime = 0.1f;             // 発射間隔
    public int numBalls = 6;                     // 円の球数 
    public int count = 10;                       // 円を描く数
    public float radius = 0.01f;                   // 円の中心から球までの距離
    public float speed = 1.0f;

    protected float angle;
    /// <summary>
    /// Stays false through the startTime wait, so the object neither drifts nor turns before the
    /// first ring.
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
        for (int c = 0; c < count; ++c)
        {
            for (int i = 0; i < numBalls; ++i)
            {
                // Spreads the balls evenly: with numBalls 6, i = 0..5 gives 0, 60, 120 … 300
                // degrees.
                var rad = (float)i / numBalls * 360 * Mathf.Deg2Rad;
                var localpos = new Vector3(
                    radius * Mathf.Cos(rad),
                    radius * Mathf.Sin(rad),
                    0
                );
                // When the manager is missing or disabled, the ball is skipped but the loop still
                // runs and waits.
                if (enemyManager != null && enemyManager.isActiveAndEnabled)
                {
                    // Each ball leaves in its own direction, 360 / numBalls degrees apart, the
                    // whole ring turned by direction + angle.
                    enemyManager.FireShot(powerType, transform.position + localpos, direction + angle + (float)i / numBalls * 360, speed);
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
