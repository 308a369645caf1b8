/*
 * Waits AttackDelay seconds after entering, then switches to Battle_Attack if a beast is on
 * screen, or to Battle_Idle otherwise. Battle_Attack returns straight back here, so attacks repeat
 * once per delay.
 */
using UnityEngine;

public class TroopStateBattle_Idle : FSMState
{
	private Troop troop;

    float elapsedTime;

	public TroopStateBattle_Idle(Pawn _owner)
    {
        owner = _owner;
		troop = owner as Troop;
    }

    public override void Enter()
    {
		// Zeroing the timer here means any re-entry that runs Enter starts a full new AttackDelay
		// wait.
		elapsedTime = 0;
        troop.UpdateFlyTypeDirection();
    }

    public override void Doing()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime > troop.Attr.AttackDelay)
        {
            if (GameHost.IsBeastInsideScreen())
            {
                troop.SetCurrentState(ePawnState.Battle_Attack);
            }
            else
            {
                troop.SetCurrentState(ePawnState.Battle_Idle);
            }
        }
    }

    public override void Exit() {}
}
