/*
 * Runs a lobby beast's idle state. Enter hands off to Lobby_OutFence when IsOutsideCreator returns
 * false or the position is outside the lobby fence; otherwise it starts a short first wait. Doing
 * counts unscaled time against that wait, then either starts a stroll or rolls a longer wait and a
 * new facing. idleTime and elapedTime are shared by Enter, Doing and SetIdleTime.
 */
using EnumerateEvent;
using UnityEngine;
using UnityEngine.UI;

public class BeastStateLobby_Idle : FSMState
{
    private float idleTime = 0.0f;
    private float elapedTime = 0.0f;
    private BeastSpirit spirit;

    public BeastStateLobby_Idle(Pawn _owner)
    {
        owner = _owner;
        spirit = (BeastSpirit)_owner;
    }

    public override void Enter()
    {
        spirit.SetLobbyGrid();
        spirit.SetEnableAutoFaceMotion(true, true);
		// Dividing by the time scale keeps the animation at real-time speed; at a time scale of
		// 0.5 the animator runs at 2.
		owner.Animator.speed = 1 / Time.timeScale;
        spirit.SetMoveState(false);

        var pos = owner.transform.position;
        var lobby = GameHost.Bind.Lobby;
        bool isOutsideCreator = lobby.IsOutsideCreator(pos);
        bool isInLobbyFence = lobby.IsInLobbyFence(pos);

        // 크리에이터 범위 벗어남.
        if (!isOutsideCreator)
        {
            owner.SetCurrentState(ePawnState.Lobby_OutFence, false);
        }
        // 스폰 펜스 벗어남.
        else if (!isInLobbyFence)
        {
            owner.SetCurrentState(ePawnState.Lobby_OutFence, false);
        }
        else
        {
            elapedTime = 0.0f;
            // The first wait is 0.5 to 2.5 seconds, shorter than the 4 to 7 second waits
            // SetIdleTime rolls later.
            idleTime = (Random.value * 2.0f + 0.5f);
        }
    }

    public override void Doing()
    {
        // 시간 정지에선 Idle상태로 진입하지 않는다.
        if (Time.timeScale < 0.01f)
            return;

        elapedTime += Time.unscaledDeltaTime;
        if (elapedTime > idleTime)
        {
            // 10분확률로 돌아다니기 상태로 진입.
            if (Random.value < 0.1f)
            {
                owner.SetCurrentState(ePawnState.Lobby_Stroll, false);                
            }
            else
            {
                SetIdleTime();
                // The x component lies between -0.5 and 0.5, so the beast turns left or right at
                // random.
                spirit.SetFaceDir(new Vector3(Random.value - 0.5f, 0.0f, 0.0f));
            }            
        }
    }

    public override void Exit()
    {  
    }    

    private void SetIdleTime()
    {
        elapedTime = 0.0f;
        idleTime = (Random.value * 3.0f + 4.0f);

        // <@>001유저관점 애니메이션 속도를 0.1정도의 수치범위에서 조절한다.
        owner.Animator.speed = ((Random.value - 0.5f) * 0.1f + 1) / Time.timeScale;      
    }
}
