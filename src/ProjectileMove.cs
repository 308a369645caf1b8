/*
 * Base for coroutine movement strategies; subclasses share didAttack to record whether the judge
 * fired, and their coroutines stop when the component is disabled or destroyed.
 */
using System.Collections;
using UnityEngine;

public abstract class ProjectileMove : MonoBehaviour
{
    /// <summary>
    /// The flag lives on the component, so its value carries over between runs unless a subclass
    /// resets it.
    /// </summary>
    protected bool didAttack = false;

    public abstract IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr);

    public void AllStop()
    {
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        AllStop();
    }

    private void OnDestroy()
    {
        AllStop();
    }
}
