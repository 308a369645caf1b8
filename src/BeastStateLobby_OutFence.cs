/*
 * Walks a beast back to a random spot inside the lobby fence. Enter picks the target and faces it.
 * Doing steps toward it at moveSpeed units per unscaled second and switches to Lobby_Idle once the
 * remaining distance is no longer than one frame's step.
 */
using EnumerateEvent;
using UnityEngine;

public class BeastStateLobby_OutFence : FSMState
{
	private Vector3 targetPos = new Vector3(0f, 0f, 0f);
	private Vector3 moveDir;
    private BeastSpirit spirit;
	private float moveSpeed = 5f;

    public BeastStateLobby_OutFence(Pawn _owner)
    {
        owner = _owner;
        spirit = (BeastSpirit)_owner;
    }

    public override void Enter()
    {
        targetPos = getRandomLobbyPos();
		Vector3 beastPos = owner.transform.localPosition;
        moveDir = targetPos - beastPos;
        owner.SetFaceDir(moveDir.normalized);

        owner.Animator.enabled = true;
        owner.Animator.speed = 1 / Time.timeScale;
        spirit.SetMoveState(true);
    }

    public override void Doing()
    {
		Vector3 beastPos = owner.transform.localPosition;
        moveDir = targetPos - beastPos;
        // At 5 units per second and 60 frames per second a step is about 0.083, so the state ends
        // when the target is within that distance.
        var delta = moveDir.normalized * Time.unscaledDeltaTime * moveSpeed;
        owner.transform.localPosition += delta;

        // 거리가 짧아지면...
        if (moveDir.magnitude <= delta.magnitude)
            owner.SetCurrentState(ePawnState.Lobby_Idle, false);
    }

    public override void Exit()
    {

    }

    /// <summary>
    /// 스폰가능한 포지션중 하나를 랜덤으로 뽑는다.
    /// </summary>
    /// <returns></returns>
    private Vector2 getRandomLobbyPos()
    {
        // The world offset to the chosen point is added to the local position to get a local-space
        // target; the Vector2 cast drops z, so the target's z is 0.
        Vector3 nowPos = owner.transform.position;

        Vector3 posTo = Vector3.zero;
		Vector3 spawnPos;
		var latter = GameHost.Bind.Lobby.GetRandomPosInsideFence(0f);
		spawnPos = latter;

		posTo = (spawnPos - nowPos);
        return (Vector2)(owner.transform.localPosition + posTo);
    }
}  
