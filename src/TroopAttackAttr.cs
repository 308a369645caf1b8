/*
 * Holds a troop's attack settings and works out its attack spans on x from the owner's current
 * position, so the spans follow the troop as it moves. Initialize reads the fire type and shot
 * count from the troop DB, the delay from GameDB, and the fire point from a FireSpawnMarker child.
 */
using UnityEngine;
public class TroopAttackAttr
{
    public eTroopFire FireType;
    public int OneTimeAttackCount;
    public Transform FireSpawn;

    private Troop owner;

    public float AttackDelay { get; set; }
    public float AttackRange { get; set; }

    public Vector3 FireSpawnPos
    {
        get { return this.FireSpawn.transform.position; }
    }

    public RangeXInfo LeftAttackRange
    {
        get
        {
            return RangeCreator.GetRangeX(eRangePivot.Left, this.owner.transform.position.x, this.AttackRange);
        }
    }
    public RangeXInfo RightAttackRange
    {
        get
        {
            return RangeCreator.GetRangeX(eRangePivot.Right, this.owner.transform.position.x, this.AttackRange);
        }
    }

    public RangeXInfo AttackRangeByLookAt
    {
        get
        {
            // A troop whose facing x is exactly zero uses the right span, matching IsLookAtLeft.
            return this.owner.IsLookAtLeft ? this.LeftAttackRange : this.RightAttackRange;
        }
    }

    public void Initialize(Troop owner, TroopDB troopDB)
    {
        this.owner = owner;
        this.AttackRange = 33.5f;
        //지상은 공격 사정거리까지 거리를 둬서 싸우지만, 공중은 어쩔 수 없다고 판단하여 해당 거리를 싸우는 사정 범위로 대체한 것, 
        //Troop의 State머신에서 체크할 때 사용할 bornCheckDistMax 변수로 사용됨
        this.FireType = troopDB.FireType;
        this.OneTimeAttackCount = troopDB.OneTimeShootCount;

        this.AttackDelay = GameHost.GameDB.GetTroopAttackDelay();
        this.FireSpawn = findFireSpawnTransform(owner);
    }

    private Transform findFireSpawnTransform(Troop owner)
    {
        FireSpawnMarker target = owner.GetComponentInChildren<FireSpawnMarker>();
        // Without a marker, FireSpawn stays null and FireSpawnPos then throws.
        if (target == null) return null;
        return target.transform;
    }
}
