/*
 * Base for per-frame hit tests that a projectile move asks through ExecuteJudge, and that stops
 * this component's coroutines when it is disabled or destroyed.
 */
using UnityEngine;

public abstract class ProjectileJudge : MonoBehaviour
{
    public abstract bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr);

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
