/*
 * Destroying state for the last boss, handled as a Wreck. Entry sets the death animator flag and
 * plays its destroy sound. Each Doing calls SetForceWaitingBeasts on the beast generator and moves
 * the wreck straight to Battle_Death.
 */
using UnityEngine;

public class BossStateBattle_Last_Destroying : FSMState
{
	private Wreck wreck;

	private float crumbleTargetY;
	private float crumbleSpeed = 0.05f;
	private float crumbleAccel = 0.1f;

	public BossStateBattle_Last_Destroying(Pawn _owner)
	{
		owner = _owner;
		wreck = _owner as Wreck;
	}

	public override void Enter()
	{
        wreck.SetAnimatorByDeath(true);

        playDestroySFX();
    }

	public override void Doing()
	{
		GameHost.BattleBeastGenerator.SetForceWaitingBeasts();
		wreck.SetCurrentState(ePawnState.Battle_Death);
	}

	public override void Exit()
	{
	}

    #region Private 멤버 함수

    private void playDestroySFX()
    {
        string strSoundName = "Boss_2000_Destroying";
        App.Instance.Sound.Fx.Play(eSFX_Priority.Normal, strSoundName, 0.0f);
    }
    #endregion
}
