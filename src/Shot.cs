/*
 * Base for emitters: StartRoutine stores the EnemyManager before starting Routine, so subclasses
 * can use it from the first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Shot : MonoBehaviour
{
    protected EnemyManager enemyManager;

    public void StartRoutine(EnemyManager enemyManager)
    {
        this.enemyManager = enemyManager;
        StartCoroutine(Routine());
    }

    protected abstract IEnumerator Routine();
}
