/*
 * Plays a pooled auto-union effect at the union point from two source positions, and pushes it
 * back when it finishes.
 */
using UnityEngine;

public class DeactiveFXPool_AutoUnion : PositionObjectPool<FXLobbyAutoUnion>
{
    public void PopObj(Vector3 pickedPos, Vector3 candidatePos, Vector3 unionPos)
    {
        FXLobbyAutoUnion fx = base.PopObj(unionPos);
        fx.transform.position = unionPos;
        fx.OnFinish = delegate { PushObj(fx); };
        fx.PlayUnion(pickedPos, candidatePos);
    }
}
