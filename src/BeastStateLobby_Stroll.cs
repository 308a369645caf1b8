/*
 * Moves a lobby beast a short way in a random direction. Enter picks a point two units away toward
 * a random nearby spot inside the fence, faces it and plays the walk at half speed. Doing steps
 * toward it until moveRange has been covered in total, then returns to Lobby_Idle. Because 0.25 is
 * far below 2, the target only sets the direction and is never reached.
 */
using UnityEngine;

/// <summary>
/// 수집된 동물이 동물원 내부에서 돌아다니기 상태일 때 진입하는 상태
/// 돌아다닐 Pos를 지정해주면, 해당 Pos로 이동한다.
/// </summary>
public class BeastStateLobby_Stroll : FSMState
{
    private Vector3 targetPos;
    private Vector3 moveDir;

    private const float targetRange = 2.0f;
    private const float moveRange = 0.25f;

    private float movedDist = 0.0f;
    private BeastSpirit spirit;
	private float moveSpeed = 0.5f;

    public BeastStateLobby_Stroll(Pawn _owner)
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
        owner.Animator.speed = 0.5f / Time.timeScale;
        spirit.SetMoveState(true);

        // 이동했던 거리를 초기화.
        movedDist = 0.0f;
    }

    public override void Doing()
    {
		Vector3 beastPos = owner.transform.localPosition;
        moveDir = targetPos - beastPos;
        // At 0.5 units per second, covering the 0.25 distance takes about half a second of
        // unscaled time.
        var delta = moveDir.normalized * Time.unscaledDeltaTime * moveSpeed;
        owner.transform.localPosition += delta;

        movedDist += delta.magnitude;
        if (movedDist > moveRange)
        {
            owner.SetCurrentState(ePawnState.Lobby_Idle, false);
        }
    }

    public override void Exit()
    {

    }

    /// <summary>
    /// 이동할 수 있는 포지션중 하나를 랜덤으로 뽑는다.
    /// </summary>
    /// <returns></returns>
    private Vector2 getRandomLobbyPos()
    {
        Vector3 nowPos = owner.transform.position;

        Vector3 posTo;

		Vector3 targetPos = getRandomStrollPos();

		// Only the direction to the random point is kept; normalising and scaling by targetRange
		// puts the target 2 units away, with z cleared.
		Vector3 posFrom = (targetPos - nowPos).normalized * targetRange;
		posFrom.z = 0;
		posTo = posFrom;
        return (Vector2)(owner.transform.localPosition + posTo);
    }

	private Vector3 getRandomStrollPos()
	{
		var nowPos = owner.transform.position;
		Vector3 posFrom = Vector3.zero;
		Vector3 targetPos = Vector3.zero;
		// Each axis gets an offset between -0.5 and 0.5 around the current world position; a point
		// outside the fence is discarded and a new one is drawn.
		targetPos.x = Random.value - 0.5f;
		targetPos.y = Random.value - 0.5f;
		targetPos = nowPos + targetPos;
		if (GameHost.Bind.Lobby.IsInLobbyFence(targetPos) == false)
			return getRandomStrollPos();
        
		return targetPos;
	}
}
