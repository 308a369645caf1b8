/*
 * The attacker unit's act looks for a Wreck inside the detect range on its facing side. If it
 * finds one, it fires a pooled projectile at the wreck's x on lane 3 and plays one of two shot
 * sounds; if none is found, it does nothing.
 */
using UnityEngine;


public class SupportFireFlyAttacker : SupportFireBattler
{
	private GameData gameDB;

    public override void Initialize()
    {
        base.Initialize();
        initializeValues();
		initializeProjectilePool();
    }

    public override void InitializeFSMStates()
    {
    	StateList.Add(eSupportFireBattlerState.Spawn, new SupportFireState_Spawn(this));
    	StateList.Add(eSupportFireBattlerState.Idle, new SupportFireAttackerState_Idle(this));
    	StateList.Add(eSupportFireBattlerState.Move, new SupportFireAttackerState_Move(this));
    	StateList.Add(eSupportFireBattlerState.DoAct, new SupportFireAttackerState_ExecuteAct(this));
		StateList.Add(eSupportFireBattlerState.ExitBattle, new SupportFireState_ExitBattle(this));
    }

    void initializeValues()
	{
		gameDB = GameHost.GameDB;

		// A positive x scale makes the unit face Right from the start.
		transform.localScale = new Vector3(8, 8, 8);
		ExitSpeed = 15;
		MoveSpeed = 10;
		ActDetectRange = 16;

		// Duration
		Duration = GameHost.GameDB.GetSupportFireAttackerDuration();
	}

	void initializeProjectilePool()
	{
		var parent = GameHost.Bind.Battle.SupportFireFXPoolParent;
		ProjectilePool = global::ProjectilePool.CreatePool(eProjectileType.SupportFire_Attacker, "AttackerProjectilePool", parent, 3, 1);
	}

    public override void ExecuteAct()
    {
        Wreck target = findTarget();
		// Without a target, nothing is fired and no sound plays.
		if (target != null)
		{
			var attr = gameDB.GetProjectileAttr(eProjectileType.SupportFire_Attacker);
			setProjectileAttr(attr, target);

			shootProjectile(attr);
			playShootSFX();
		}
    }

	Wreck findTarget()
    {
        RangeXInfo rangeInfo = MakeActDetectRangeInfo();
        Wreck target = GameHost.BattleWreckGenerator.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
        return target;
    }

	ProjectileAttr setProjectileAttr(ProjectileAttr attr, Wreck targetWreck)
	{
        Vector3 pos = targetWreck.transform.position;
		// The aim point takes the wreck's x but the y of lane 3, not the wreck's own height.
		pos.y = GameHost.BattleLaneHandler[3].y;
		attr.TargetPosition = pos;
		return attr;
	}

    void shootProjectile(ProjectileAttr attr)
    {
        ProjectilePool.PopObj(this.AttackContactor.transform.position, ProjectilePool.ProjectileRes, attr);
    }

	void playShootSFX()
	{
		// The int overload of Random.Range excludes its maximum, so the suffix is 1 or 2.
		string id = "Battle_Support_Attacker_Skill_0" + UnityEngine.Random.Range(1, 3);
		GameHost.PlaySFX(eSFX_Priority.Normal, id);
	}
}
