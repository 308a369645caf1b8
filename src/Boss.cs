/*
 * Abstract base for boss wrecks. Initialize runs the Wreck setup, reads marker components from the
 * children, then builds the state machine. Subclasses set their own timing fields and derive
 * per-hit damage through setBossPower.
 */
using UnityEngine;

public abstract class Boss : Wreck {

    public float AttackDetectRange { get; protected set; }
    public float AttackDelay { get; protected set; }
    public float AttackDuration { get; protected set; }
    public Transform FireSpawn { get; protected set; }


    #region override methods
    public override void Initialize() { 
        base.Initialize();
        initValues();
        InitializeFSMStates();
    }

    public virtual void InitializeProjectilePool() { }

    public virtual void Fire() { }

    #endregion

    #region Boss main base methods
    public abstract void PrepareBossPower();


    #endregion

    
    /// <summary>
    /// The pivot and debris markers are dereferenced and so are required, while the fire spawn is
    /// optional; debris starts hidden and HP starts full.
    /// </summary>
    void initValues() {
        var pivot = gameObject.GetComponentInChildren<PivotMarker>();
        var debris = gameObject.GetComponentInChildren<DebrisMarker>();
        var fireSpawn = gameObject.GetComponentInChildren<FireSpawnMarker>();

        if (fireSpawn != null) {
            FireSpawn = fireSpawn.transform;
        }
        
        PivotTrans = pivot.transform;
        DebrisObj = debris.gameObject;
        DebrisObj.SetActive(false);
        Stat.HP = Stat.MaxHP;
    }

    /// <summary>
    /// 공격횟수 당 보스의 보는 데미지입니다.
    /// </summary>
    /// <param name="attackCount"></param>
    protected virtual void setBossPower(float attackCount) {
        // For example, AudioMania passes 20 with delay 4 and duration 6.31, so each hit deals DB
        // power ÷ 20 × 10.31; delay and duration must already be set, or the result is 0.
        Stat.Power = GameHost.GameDB.GetBossPower();
        Stat.Power = (Stat.Power / attackCount) * (AttackDelay + AttackDuration);
    }



    void OnDestroy() {
        StopAllCoroutines();
    }

}
