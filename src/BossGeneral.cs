/// <summary>
/// A boss with six main cannons and two missile launchers driven by its attack animation.
/// Initialize finds the spawn component first, since initWeapons builds each weapon from its spawn
/// transforms. Fire only triggers the Attack animation. The private FirstFire, SecondFire,
/// ThirdFire and OnMissileLauncher methods are reached by name through BossGeneralAnimationEvent,
/// so renaming them breaks the chain. Cannons fire in pairs 0 and 3, 1 and 4, 2 and 5, then both
/// launchers fire.
/// </summary>
public class BossGeneral : Boss
{
    private BossGeneralMainArmament[] mainArmaments;
    private BossGeneralMissileLauncher[] missileLaunchers;

    private BossGeneralFireSpawn bindFireSpawns;

    /// <summary>
    /// Each count needs at least as many transforms in the matching spawn list, or initWeapons
    /// indexes past its end.
    /// </summary>
    private readonly int MAIN_ARMAMENT_COUNT = 6;
    private readonly int MISSILE_LAUNCHER_COUNT = 2;

    public override void Initialize()
    {
        base.Initialize();

        this.initFireSpawns();
        this.initValues();
        this.initWeapons();

        InitializeState(ePawnState.Battle_Idle);
    }

    private void initFireSpawns()
    {
        this.bindFireSpawns = this.gameObject.GetComponent<BossGeneralFireSpawn>();
    }

    private void initValues()
    {
        this.AttackDelay = 2.0f;
        this.AttackDetectRange = 20f;
        this.AttackDuration = 2.05f;
    }

    private void initWeapons()
    {
        this.mainArmaments = new BossGeneralMainArmament[MAIN_ARMAMENT_COUNT];
        this.missileLaunchers = new BossGeneralMissileLauncher[MISSILE_LAUNCHER_COUNT];

        for (int i = 0; i < MAIN_ARMAMENT_COUNT; i++)
        {
            var fireSpawn = this.bindFireSpawns.BindMainArmamentsFireSpawns[i];
            this.mainArmaments[i] = new BossGeneralMainArmament();
            this.mainArmaments[i].Initialize(fireSpawn);
        }

        for (int i = 0; i < MISSILE_LAUNCHER_COUNT; i++)
        {
            var fireSpawn = this.bindFireSpawns.BindLauncherFireSpawns[i];
            this.missileLaunchers[i] = new BossGeneralMissileLauncher();
            this.missileLaunchers[i].Initialize(fireSpawn, this.gameObject, i);
        }
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_General_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_General_AfterAttack(this));
        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    /// <summary>
    /// Weapon power is copied from Stat.Power after setBossPower. It therefore needs initWeapons to
    /// have run, and it does not follow later changes to Stat.Power.
    /// </summary>
    public override void PrepareBossPower()
    {
        float totalPower = 12;
        this.setBossPower(totalPower);

        for (int i = 0; i < this.mainArmaments.Length; i++)
        {
            this.mainArmaments[i].OneShotPower = this.Stat.Power;
        }

        for (int i = 0; i < this.missileLaunchers.Length; i++)
        {
            this.missileLaunchers[i].OneShotPower = this.Stat.Power;
        }
    }

    public override void Fire()
    {
        this.Animator.SetTrigger("Attack");
    }

    private void FirstFire()
    {
        StartCoroutine(this.mainArmaments[0].Fire());
        StartCoroutine(this.mainArmaments[3].Fire());
    }

    private void SecondFire()
    {
        StartCoroutine(this.mainArmaments[1].Fire());
        StartCoroutine(this.mainArmaments[4].Fire());
    }

    private void ThirdFire()
    {
        StartCoroutine(this.mainArmaments[2].Fire());
        StartCoroutine(this.mainArmaments[5].Fire());
    }

    private void OnMissileLauncher()
    {
        StartCoroutine(this.missileLaunchers[0].Fire());
        StartCoroutine(this.missileLaunchers[1].Fire());
        // The state moves to after-attack right away while the missile coroutines keep firing.
        this.SetCurrentState(ePawnState.Battle_AfterAttack);
    }
}
