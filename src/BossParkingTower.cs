/*
 * Sets up a tower boss that attacks from six launchers, two per floor, by handing the launching
 * work to a BossParkingTowerAttack helper. PrepareBossPower computes the power and initialises the
 * helper with the BossFireSpawn points, so it must run before Fire. Fire then starts one coroutine
 * per launcher on this component, and each one waits its own random delay before firing.
 */
using UnityEngine;

public class BossParkingTower : Boss
{
    /// <summary>
    /// Helper that holds the per-launcher data and coroutines. It is unusable until
    /// Attack.Initialize has run.
    /// </summary>
    private BossParkingTowerAttack Attack = new BossParkingTowerAttack();

    public override void Initialize()
    {
        base.Initialize();

        initValues();
        InitializeState(ePawnState.Battle_Idle);
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_ParkingTower_AfterAttack(this));

        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    private void initValues()
    {
        AttackDelay = 1.8f;
        AttackDetectRange = 28f;
    }

    public override void PrepareBossPower()
    {
        Stat.Power = GameHost.GameDB.GetParkingTowerBossPower();
        // Scales the database power by the 1.8 attack delay. For example, 100 becomes 180 before
        // it is split among the launchers.
        Stat.Power *= AttackDelay;

        BossFireSpawn fireSpawn = gameObject.GetComponent<BossFireSpawn>();
        // Power is fixed into each launcher here, so later changes to Stat.Power do not reach the
        // helper.
        Attack.Initialize(fireSpawn, AttackDetectRange, Stat.Power);
    }

    /// <summary>
    /// All six coroutines start in the same frame. Their random delays stagger the actual shots.
    /// </summary>
    public override void Fire()
    {
        AttackStart1stFloor();
        AttackStart2ndFloor();
        AttackStart3rdFloor();
    }

    private void AttackStart1stFloor()
    {
        StartCoroutine(Attack.FirstAndSecondFloorFire(eBossParkingTowerLauncher.FirstFloor1));
        StartCoroutine(Attack.FirstAndSecondFloorFire(eBossParkingTowerLauncher.FirstFloor2));
    }

    private void AttackStart2ndFloor()
    {
        StartCoroutine(Attack.FirstAndSecondFloorFire(eBossParkingTowerLauncher.SecondFloor1));
        StartCoroutine(Attack.FirstAndSecondFloorFire(eBossParkingTowerLauncher.SecondFloor2));
    }

    private void AttackStart3rdFloor()
    {
        StartCoroutine(Attack.ThirdFloorFire(eBossParkingTowerLauncher.ThirdFloor1));
        StartCoroutine(Attack.ThirdFloorFire(eBossParkingTowerLauncher.ThirdFloor2));
    }
}
