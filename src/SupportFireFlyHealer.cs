/*
 * The healer unit's act always fires a pooled heal projectile. The target point is near a random
 * Beast within healShootRange on the facing side; if no beast is found, it is a nearby empty spot.
 * The projectile's FireDir points from the unit to that target. SetRandomFaceDirByFire first
 * chooses the facing from beasts within 10 units to the right and 15 to the left. A null finder
 * result is treated as "no beasts".
 */
using UnityEngine;


public class SupportFireFlyHealer : SupportFireBattler
{
	/// <summary>
	/// The search distance used when picking heal targets, kept separate from ActDetectRange.
	/// </summary>
	private float healShootRange;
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
    	StateList.Add(eSupportFireBattlerState.Idle, new SupportFireHealerState_Idle(this));
    	StateList.Add(eSupportFireBattlerState.Move, new SupportFireHealerState_Move(this));
    	StateList.Add(eSupportFireBattlerState.DoAct, new SupportFireHealerState_ExecuteAct(this));
		StateList.Add(eSupportFireBattlerState.ExitBattle, new SupportFireState_ExitBattle(this));
    }

	void initializeValues()
	{
		gameDB = GameHost.GameDB;

		transform.localScale = new Vector3(8, 8, 8);
		ActDetectRange = 11.5f;
		healShootRange = 15.0f;
		ExitSpeed = 15;
		MoveSpeed = 10;

		// Duration
		Duration = GameHost.GameDB.GetSupportFireHealerDuration();
	}

	void initializeProjectilePool()
	{
		var parent = GameHost.Bind.Battle.SupportFireFXPoolParent;
		ProjectilePool = global::ProjectilePool.CreatePool(eProjectileType.SupportFire_Healer, "HealerProjectilePool", parent, 3, 1);
	}

	public void SetRandomFaceDirByFire()
	{
		eSupportFireDir newFaceDir = eSupportFireDir.Left;
        RangeXInfo rightRangeInfo = RangeCreator.GetRangeX(eRangePivot.Right, transform.position.x, 10.0f);
		Beast[] rightBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rightRangeInfo.StartX, rightRangeInfo.EndX);

        RangeXInfo leftRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, transform.position.x, 15.0f);
		Beast[] leftBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(leftRangeInfo.StartX, leftRangeInfo.EndX);

		// If both sides have beasts, a coin flip decides; if only one side does, that side wins;
		// if neither does, the unit faces Left.
		if (rightBeasts != null && leftBeasts != null)
		{
			newFaceDir = UnityEngine.Random.value > 0.5f ? eSupportFireDir.Right : eSupportFireDir.Left;
		}
		else if (rightBeasts != null)
		{
			newFaceDir =  eSupportFireDir.Right;
		}
		else if (leftBeasts != null)
		{
			newFaceDir = eSupportFireDir.Left;
		}
		else
		{
			newFaceDir = eSupportFireDir.Left;
		}

		SetFaceDir(newFaceDir);
	}

    public override void ExecuteAct()
    {
		var attr = gameDB.GetProjectileAttr(eProjectileType.SupportFire_Healer);
		setHealProjectile(attr);

		shootHealProjectile(attr);
		playShootSFX();
    }

	ProjectileAttr setHealProjectile(ProjectileAttr attr)
	{
		attr.TargetPosition = randomTargetPositionByFaceDir();
		// The direction is measured from the unit's own position, not from AttackContactor, where
		// the projectile actually spawns.
		attr.FireDir = (attr.TargetPosition - transform.position).normalized;
		return attr;
	}

	Vector2 getFireDirByFaceDir()
	{
		var result = FaceDir != eSupportFireDir.Right ? Vector2.left : Vector2.right;
		return result;
	}

	Vector3 randomTargetPositionByFaceDir()
	{
		Vector3 pos = new Vector3();

		// Every heal target, whether next to a beast or in empty space, is placed at lane 2's y.
		float defaultTargetY = GameHost.BattleLaneHandler[2].y;

		if (FaceDir == eSupportFireDir.Right)
		{
	        RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Right, transform.position.x, healShootRange);
			Beast[] frontBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rangeInfo.StartX, rangeInfo.EndX);
			if (frontBeasts != null)
			{
				Beast randomBeast = frontBeasts[Random.Range(0, frontBeasts.Length)];
				Vector3 targetBeastPos = randomBeast.transform.position;
				// Facing Right, the target lands 1 to 4 units to the left of the chosen beast.
				targetBeastPos.x -= Random.Range(1f, 4f);
				targetBeastPos.y =  defaultTargetY;
				pos = targetBeastPos;
			}
			else
			{
				pos = getRandomEmptySpace(defaultTargetY, 1.0f);
			}
		}
		else
		{
	        RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, transform.position.x, healShootRange);
			Beast[] backBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rangeInfo.StartX, rangeInfo.EndX);
			if (backBeasts != null)
			{
				Beast randomBeast = backBeasts[Random.Range(0, backBeasts.Length)];
				// Facing Left, the target lands 1 to 3 units to either side of the beast, picked
				// at random.
				float randomFactor = UnityEngine.Random.value > 0.5f ? 1.0f : -1.0f;
				Vector3 targetBeastPos = randomBeast.transform.position;
				targetBeastPos.x += Random.Range(1f, 3f) * randomFactor;
				targetBeastPos.y =  defaultTargetY;
				pos = targetBeastPos;
			}
			else
			{
				pos = getRandomEmptySpace(defaultTargetY, -1.0f);
			}
		}

		return pos;
	}

	/// <summary>
	/// A positive dir gives a point 3 units to the right; a negative dir gives a random 3 to 6
	/// units to the left. Example: x=5, dir=-1, padding 4.2 gives x=0.8.
	/// </summary>
	public Vector3 getRandomEmptySpace(float y, float dir)
	{
		float padding = 3.0f;
		if (dir < 0)
			padding = Random.Range(3.0f, 6.0f);

		Vector3 pos = this.transform.position;
		pos.x += padding * dir;
		pos.y = y;

		return pos;
	}

    void shootHealProjectile(ProjectileAttr attr)
    {
        ProjectilePool.PopObj(this.AttackContactor.transform.position, ProjectilePool.ProjectileRes, attr);
    }

	void playShootSFX()
	{
		string id = "Battle_Support_Healer_Skill";
		GameHost.PlaySFX(eSFX_Priority.Normal, id);
	}

	/// <summary>
	/// The fixed lengths of 6 to the right and 8 to the left do not come from healShootRange or the
	/// ranges in SetRandomFaceDirByFire.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;

		Vector3 rightMaxPos = transform.position;
		rightMaxPos.x += 6.0f;
		Gizmos.DrawLine(rightMaxPos, transform.position);

		Gizmos.color = Color.cyan;

		Vector3 leftMaxPos = transform.position;
		leftMaxPos.x -= 8.0f;
		Gizmos.DrawLine(leftMaxPos, transform.position);
	}
}
