/*
 * Pops an effect at a position and sets its OnFinish to PushObj, so each effect returns itself to
 * this pool when it finishes; it plays either at once or after a random delay.
 */
using System;
using UnityEngine;

/// <summary> 위치에서 재생되고, 재생이 끝나면 풀로 돌아오는 FX 풀 </summary>
public class DeactiveFXPool : PositionObjectPool<FXDeactiveSelf>
{
    public FXDeactiveSelf PopObj(Vector3 spawnPos)
    {
        FXDeactiveSelf fx = popAt(spawnPos);
        fx.Play();
        return fx;
    }

    public void PopObjRandomDelay(Vector3 spawnPos, float minDelay, float maxDelay, Action onPop)
    {
        popAt(spawnPos).PlayRandomDelay(minDelay, maxDelay, onPop);
    }

    private FXDeactiveSelf popAt(Vector3 spawnPos)
    {
        FXDeactiveSelf fx = base.PopObj(spawnPos);
        fx.transform.position = spawnPos;
        fx.OnFinish = PushObj;
        return fx;
    }
}
