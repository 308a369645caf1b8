/*
 * Drives one battle beast: it sets up its scale, gauge, outline, skill, projectile pool, shield
 * effect and battle state machine, then moves it right along its lane, fires projectiles at its
 * target wreck, and tracks stamina until zero sends it into Escape. InitializeWholeInfo must run
 * first, since nearly every later method reads Stat, PlayStat, Skill, MainGauge or ProjectilePool.
 * Animation events (OnAttackA/B, OnStepLand, OnActiveSkill, OnFinishSkillAnimation) call back into
 * the class to deliver hits and footstep bursts. Camera interest is reported by sending
 * ScorePeriod values through OnBehaviorScoreMic. Several Action fields are one-shot hooks: each is
 * invoked once and then reset to an empty lambda.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using IxriliaLibrary.Util;

public class Beast : Pawn
{
    /// <summary>
    /// Publishing side of the behavior-score channel; listeners subscribe through
    /// OnBehaviorScoreBroadcaster, and UpdateBehaviorScore and MoveScoreSay send on it.
    /// </summary>
    public Broadcaster<ScorePeriod>.MIC OnBehaviorScoreMic = new Broadcaster<ScorePeriod>.MIC();

    public BeastData SelfData;

    public BeastStatus Stat { get; set; }
    public BeastPlayStatus PlayStat { get; set; }
    public BeastSkill Skill { get; private set; }
    public Wreck TargetWreck { get; set; }
    public bool IsFullStamina { get; set; }
    public ProjectilePool ProjectilePool { get; private set; }

    public bool AutoFaceMotion { get; set; } //눈 깜빡임 or 입 벌림

    //readonly property
    public Broadcaster<ScorePeriod> OnBehaviorScoreBroadcaster
    {
        get
        {
            return OnBehaviorScoreMic.Broadcaster;
        }
    }
    public bool IsRoleByFly
    {
        get
        {
            return Stat.Role == eBeastRole.Fly;
        }
    }
    public bool IsRoleByFlyOrLong
    {
        get
        {
            return Stat.Role == eBeastRole.Fly || Stat.Role == eBeastRole.Long;
        }
    }

    public float AttackRangeWithPos
    {
        // Signed reach along the facing axis; e.g. x = 10, FaceDir.x = 1 and AttackRange = 3.9
        // give 13.9.
        get { return transform.position.x * FaceDir.x + PlayStat.AttackRange; }
    }

    public Vector2 RandomHitPos
    {
        get
        {
            // Random spot near the beast: up to 2 units either side horizontally and 0 to 5 units
            // above its position.
            Vector2 vec = transform.position;
            vec.x += UnityEngine.Random.Range(-2f, 2f);
            vec.y += UnityEngine.Random.Range(0f, 5f);

            return vec;
        }
    }

    public bool hasCriticalChance
    {
        // True with probability CriChance, because Random.value is uniform in [0, 1].
        get { return Stat.CriChance > UnityEngine.Random.value; }
    }

    /// <summary>
    /// One-shot hook run by ListenToStageChangeEvent and then cleared, so each subscriber fires on
    /// one stage change only.
    /// </summary>
    public System.Action OnStageChange = () => { };

    private Transform shadowTransform = null;
    public Vector3 OriginScale { get; private set; }
    /// <summary>
    /// Gauge scale saved by ScaleUpByOffensePowerUpSkill and restored by BackOriginScaleToBeast; it
    /// stays a zero vector until the scale-up has run.
    /// </summary>
    private Vector3 gaugeOriginScale;

    public bool IsHoldMoving { get; set; }
    private bool isDrawGizmos = true;

    /// <summary>
    /// Alternated by Attack so that consecutive attacks use different animator triggers.
    /// </summary>
    private string[] attackAnimNames = { "Attack_1", "Attack_2" };
    private int curAttackAnimIndex = 0;

    private InGameAffect m_kInGameAffect;

    //Beast Shield invincibility
    private GameObject m_kInvincibilityFXObject;

    //Skill animation
    public System.Action OnSkillAnimationFinish = () => { };

    //As Skill shoot
    public Action<Vector3> OnShootSkill = contactPos => { };

    public void InitializeWholeInfo(BeastData _beastData, BeastStatus _beastStatus, ePawnState initState)
    {
        // Stat must be assigned before Initialize, because the scale and gauge setup read Stat.ID
        // and Stat.Role. The states must be registered before InitializeState selects one, and the
        // projectile pool is keyed by Stat.ID.
        Stat = _beastStatus;
        Initialize();
        InitializeBeastData(_beastData);
        InitializeBeastSkill();

        InitializeBattleFSMStates();
        InitializeState(initState);
        InitializeBeastProjectilePool();
        InitializeInvincibilityObject();
    }

    public override void Initialize()
    {
        base.Initialize();

        InitializeBeastScale();
        initializeGauge();
        initializeOutLine();

        // Tints the new beast with the battle's current time-of-day colour so it matches pawns
        // that already exist.
        var color = GameHost.Bind.Battle.TimeColorChanger.GetCurrentPawnAddColor();
        SetSpriteColor(color);

        SetFaceDir(Vector3.right);
        setShadowMarker();
        m_kInGameAffect = InGameAffect.Instance;
    }

    public void InitializeBeastData(BeastData beastData)
    {
        SelfData = beastData;
        PlayStat = new BeastPlayStatus();

        // The gauge is only refreshed when it exists; SetStaminaGauge reads SelfData, so SelfData
        // must already be set.
        if (MainGauge != null)
        {
            SetStaminaGauge();
        }
    }

    public void InitializeBeastSkill()
    {
        var skillAttr = GameHost.GameDB.GetSkillAttrByBeastID(Stat.ID);
        var trySpots = GameHost.SkillTrySpotGenerator.SkillTrySpotInfos;

        Skill = new BeastSkill(skillAttr, trySpots);
    }

    public void InitializeBattleFSMStates()
    {
        StateList.Add(ePawnState.Battle_Spawn, new BeastStateBattle_Spawn(this));
        StateList.Add(ePawnState.Battle_Idle, new BeastStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Move, new BeastStateBattle_Move(this));
        StateList.Add(ePawnState.Battle_Skill, new BeastStateBattle_Skill(this));
        StateList.Add(ePawnState.Battle_Attack, new BeastStateBattle_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BeastStateBattle_AfterAttack(this));
        StateList.Add(ePawnState.Battle_ForceIdle, new BeastStateBattle_ForceIdle(this));
        StateList.Add(ePawnState.Battle_Escape, new BeastStateBattle_Escape(this));
        // Only the beast with this ID follows its skill with a rush attack; every other beast gets
        // an AfterSkill state of type None.
        if (Stat.ID == 1000351)
        {
            StateList.Add(ePawnState.Battle_AfterSkill, new BeastStateBattle_AfterSkill(this, eAfterSkillType.RushAttack));
        }
        else
        {
            StateList.Add(ePawnState.Battle_AfterSkill, new BeastStateBattle_AfterSkill(this, eAfterSkillType.None));
        }
    }

    public void InitializeBeastProjectilePool()
    {
        var parent = GameHost.Bind.Battle.BeastsProjectilePool;
        ProjectilePool = ProjectilePool.CreatePoolByBeastID(Stat.ID, "BeastProjectilePool", parent);
    }

    private void initializeOutLine()
    {
        var outline = gameObject.AddComponent<PawnOutline>();
        outline.OutColor = Color.white;
        outline.Width = 1.03f;
        outline.AdjustOutline = new Vector3(0f, 0.06f, 0f);
        outline.Initialize();
    }

    private void initializeGauge()
    {
        // Offsets the gauge slightly downward, then sizes it per beast ID and role.
        MainGauge.transform.localPosition += new Vector3(0f, -0.04f, 0f);
        MainGauge.transform.localScale = GameHost.BattleBeastScaler.FindBeastGaugeScale(Stat.ID, Stat.Role);
        MainGauge.GaugeColor = Color.yellow;
    }

    public void InitializeBeastScale()
    {
        OriginScale = GameHost.BattleBeastScaler.FindBeastScale(Stat.ID, Stat.Role);
        transform.localScale = OriginScale;
    }

    public void InitializeInvincibilityObject()
    {
        FXElements refFXElements = App.Instance.FXElements;
        FXDeactiveSelf shield = refFXElements.SupportFireShieldFX;
        Transform parent = null;

        // Clones the shared shield effect and parents it to this beast so that it follows it. The
        // clone stays hidden until Invincibility(true) is called.
        m_kInvincibilityFXObject = (GameObject)Instantiate(shield.gameObject);
        parent = m_kInvincibilityFXObject.transform;
        parent.SetParent(transform);
        parent.localPosition = Vector3.zero;
        parent.localScale = Vector3.one * GameHost.BattleBeastScaler.GAUGE_DEFAULT_SCALE;
        m_kInvincibilityFXObject.SetActive(false);
    }

    public void SetPositionByLane(Vector3 spawnPos)
    {
        // Flying beasts are raised 6 units and their shadow is lowered by the same 6 units, so the
        // shadow stays at the spawn height. The shadow must already be found by setShadowMarker in
        // Initialize.
        if (Stat.Role == eBeastRole.Fly)
        {
            float flyingOffset = 6f;
            spawnPos.y += flyingOffset;
            setShadowPosition(-flyingOffset);
        }

        transform.position = spawnPos;
    }

    public void SetPlayStatusByLane(LaneInfo laneInfo)
    {
        PlayStat.CurStageLaneIndex = laneInfo.LaneNumber;
        float baseAtkRange;

        switch (Stat.Role)
        {
            case eBeastRole.Tank:
                baseAtkRange = 2.0f;
                break;
            case eBeastRole.Close:
                baseAtkRange = 2.5f;
                break;
            case eBeastRole.Fly:
                baseAtkRange = 16;
                break;
            case eBeastRole.Long:
                baseAtkRange = 20;
                break;
            default:
                baseAtkRange = 1.0f;
                break;
        }

        // Jitters the base range by up to ±15%. For example, Close (2.5) with Random.value 0.8
        // gives (0.3 × 2 × 2.5 × 0.15) = +0.225, so 2.725. Lane 2 then adds 1.2, for an attack
        // range of 3.925.
        baseAtkRange += (UnityEngine.Random.value - 0.5f) * 2f * baseAtkRange * 0.15f;
        PlayStat.AttackRange = baseAtkRange + laneInfo.LaneNumber * 0.6f;
    }

    public void ListenToStageChangeEvent()
    {
        // Asks the pool to take back every projectile still in flight so nothing from the old
        // stage carries over.
        ProjectilePool.gameObject.SendMessage("ForcePushWholeProjectile");

        IsHoldMoving = false;
        PlayStat.IsStandBy = true;
        Skill.ProjectileAttr = null;

        // Runs the pending stage-change callbacks once, then replaces them with a no-op so they
        // cannot fire again on the next stage.
        OnStageChange();
        OnStageChange = () => { };

        // Try spots are regenerated per stage, so the skill must pick up the new list.
        Skill.TrySpots = GameHost.SkillTrySpotGenerator.SkillTrySpotInfos;

        // Removes circle marker effects left attached to this beast from the previous stage.
        FXCircleMarker[] markers = gameObject.GetComponentsInChildren<FXCircleMarker>();
        if (null != markers)
        {
            for (int countIndex = 0; countIndex < markers.Length; ++countIndex)
            {
                markers[countIndex].gameObject.SetActive(false);
                Destroy(markers[countIndex].gameObject);
            }
        }
    }

    public void RecoveryStaminaByStageChange()
    {
        int beastID = SelfData.ID;
        // Adds a flat DB recovery plus seven levels' worth of StaminaPerLv; e.g. recovery 20 and 5
        // per level gives +55.
        Stat.Stamina += GameHost.GameDB.GetBeastBattleRecovery(beastID);
        Stat.Stamina += GameHost.GameDB.BeastDic[beastID].StaminaPerLv * 7f;
        MainGauge.Value = Stat.StaminaRate;

        SetStaminaGauge();
    }

    public void SetStaminaGauge()
    {
        // Ratio of SelfData stamina to the DB maximum; e.g. 40 of 100 gives 0.4.
        var maxStamina = GameHost.GameDB.GetBeastMaxStamina(SelfData.ID);
        var curStamina = SelfData.Stamina;
        var gaugeValue = curStamina / maxStamina;

        MainGauge.Value = gaugeValue;

        // Below full, the gauge is shown. At or above full, it is faded out, the beast is flagged
        // full, and SelfData.Stamina is clamped down to the maximum.
        if (gaugeValue < 1f)
        {
            MainGauge.SetActiveAlpha();
            IsFullStamina = false;
        }
        else
        {
            MainGauge.SetDeactiveAlpha();
            IsFullStamina = true;
            SelfData.Stamina = maxStamina;
        }
    }

    public void SetEnterMoveState()
    {
        Animator.SetBool("IsMove", true);

        // Applies the move-speed condition before movement starts. OnStepDepart clears
        // IsHoldMoving so that Move is not skipped.
        Stat.SetMoveSpeedCondition();
        SetFaceDir(Vector3.right);
        OnStepDepart();

        // Restarts automatic blinking only; the mouth timer is not started while walking.
        SetEnableAutoFaceMotion(true, false);
    }

    public void UpdateBehaviorScore(eCameraActType actType, eBehaviorState state, Vector3 targetPos)
    {
        Dictionary<eBehaviorState, ScorePeriod> targetDic = null;
        // Transfer uses the camera-move score table and every other act type uses the zoom table.
        // A state missing from the chosen dictionary throws KeyNotFoundException.
        if (actType == eCameraActType.Transfer)
        {
            targetDic = GameHost.BehaviorScore.CameraMoveScorePeriods;
        }
        else
        {
            targetDic = GameHost.BehaviorScore.ZoomInOutScorePeriods;
        }

        // The chosen period gets the target position before it is broadcast to listeners.
        ScorePeriod period = targetDic[state];
        period.Position = targetPos;

        OnBehaviorScoreMic.Say(period);
    }

    public void SetAnimatorBySkill()
    {
        Animator.SetBool("IsMove", false);
        Animator.SetTrigger("Skill_A");

        playEyeTwinkleBySkillStartSFX();
    }

    private void playEyeTwinkleBySkillStartSFX()
    {
        var sfxFileName = "Battle_Beast_Skill_Start";
        GameHost.PlaySFX(eSFX_Priority.High, sfxFileName);
    }

    public void SetAnimatorByEscapeStart()
    {
        Animator.SetBool("IsMove", true);
        Animator.Play("Beast_Walk");
    }

    public void SetAnimationSpeed()
    {
        GameHost.GameDB.SetGameSpeedBuff(false);
    }

    public void ScaleUpByOffensePowerUpSkill()
    {
        var originScale = OriginScale;
        // Records the gauge scale before the beast is enlarged and writes it back afterwards.
        // BackOriginScaleToBeast can later restore it.
        gaugeOriginScale = MainGauge.transform.localScale;
        // Uniform scale-up from the original x scale; e.g. an x scale of 1.0 with a ratio of 0.2
        // gives 1.2 on all three axes.
        float scaleOffset = originScale.x * PlayStat.SKILL_SCALE_UP_RATIO;
        float newScale = originScale.x + scaleOffset;

        transform.localScale = new Vector3(newScale, newScale, newScale);
        MainGauge.transform.localScale = gaugeOriginScale;
    }

    public void BackOriginScaleToBeast()
    {
        // Only meaningful after ScaleUpByOffensePowerUpSkill has stored gaugeOriginScale.
        transform.localScale = OriginScale;
        MainGauge.transform.localScale = gaugeOriginScale;
    }

    public virtual void OnDestroy()
    {
        if (ProjectilePool != null)
        {
            // The pool lives under a separate battle parent, so it has to be destroyed explicitly
            // along with the beast.
            Destroy(ProjectilePool.gameObject);
        }
        // Stops the pending blink and mouth Invoke timers, which would otherwise keep rescheduling
        // themselves.
        CancelInvoke();
    }

    private void OnDrawGizmos()
    {
        if (!isDrawGizmos)
            return;

        if (PlayStat == null)
            return;
    }

    public void Move()
    {
        // Footstep landing sets IsHoldMoving, which freezes the beast between a step landing and
        // the next OnStepDepart.
        if (IsHoldMoving)
            return;

        move(Stat.MoveSpeed);
        MoveScoreSay();
    }

    private void move(float moveSpeed)
    {
        var pos = transform.position;
        // Frame-rate independent movement: speed × deltaTime, along +x only, so beasts always
        // advance to the right.
        var dir = Vector3.right * UnityEngine.Time.deltaTime * moveSpeed;
        pos.x += dir.x;

        transform.position = pos;
    }

    public void MoveScoreSay()
    {
        var currentPos = transform.position;
        // Nothing is reported while the beast is at or left of x = 0.
        if (currentPos.x <= 0f)
            return;

        var bScore = GameHost.BehaviorScore;
        // Flying and long-range beasts use the Move_Fly camera period; all other roles use
        // Move_Default.
        var state = (SelfData.Role == eBeastRole.Fly || SelfData.Role == eBeastRole.Long) ?
                            eBehaviorState.Move_Fly : eBehaviorState.Move_Default;

        var GetScore = bScore.CameraMoveScorePeriods[state];

        const float MOVE_AHEAD_RANGE = 8f;

        // Points the camera target 8 units ahead of the beast; e.g. x = 12 sends 20.
        currentPos.x += MOVE_AHEAD_RANGE;
        GetScore.Position = currentPos;
        OnBehaviorScoreMic.Say(GetScore);
    }

    public void Heal(float healValPer)
    {
        // healValPer is a fraction of max stamina; e.g. 0.25 of 200 adds 50, and the result is
        // clamped to the maximum.
        float healVal = Stat.MaxStamina * healValPer;
        Stat.Stamina += healVal;
        if (Stat.Stamina > Stat.MaxStamina)
            Stat.Stamina = Stat.MaxStamina;

        SetStaminaGauge();
    }

    public void HealByHealer(float healAmount, Action<float, Vector2> healPopMsg)
    {
        // Flat heal, clamped to max stamina. The popup callback receives the requested amount, not
        // the amount actually restored after clamping.
        Stat.Stamina += healAmount;
        if (Stat.Stamina > Stat.MaxStamina)
            Stat.Stamina = Stat.MaxStamina;

        SetStaminaGauge();
        healPopMsg(healAmount, transform.position);
    }

    public void Attack()
    {
        Animator.SetBool("IsMove", false);

        // During an active AttackSpeedUp skill, the animator speed is set from the skill constant
        // minus one.
        if (Skill.IsSkillOn && Skill.Attribute.SkillType == eSkillType.AttackSpeedUp)
        {
            Animator.speed = Skill.Attribute.Constant - 1;
        }

        // Wraps the index before use and increments it after, so the triggers alternate Attack_1,
        // Attack_2, Attack_1, and so on.
        curAttackAnimIndex %= attackAnimNames.Length;
        Animator.SetTrigger(attackAnimNames[curAttackAnimIndex++]);
    }

    public virtual void OnAttackA(Vector3 contactPos)
    {
        HitTarget(contactPos, eAttackHand.OnAttackA);
    }

    public virtual void OnAttackB(Vector3 contactPos)
    {
        HitTarget(contactPos, eAttackHand.OnAttackB);
    }

    protected void HitTarget(Vector2 contactPos, eAttackHand attackHandType)
    {
        // With no target, the beast leaves the attack for AfterAttack, except in ForceIdle, where
        // it must not switch state.
        if (TargetWreck == null)
        {
            //공격할 타겟이 Null 일때
            if (CurrentState != ePawnState.Battle_ForceIdle)
            {
                //패시브 스킬 발동되서 강제로 Idle 상태로 될 때는 애초에 공격 시도 조차 못하도록 한다.
                //( 곧바로 다음 상태로 넘어가버린다 하긴 얼마 못감, 레인이 바꼈음 )                
                SetCurrentState(ePawnState.Battle_AfterAttack);
            }
            return;
        }

        // The projectile attributes come from the DB by beast ID and are filled with target, owner
        // and damage before the projectile spawns at the animation's contact point.
        ProjectileAttr kProjectileAttr = GameHost.GameDB.GetProjectileAttrByBeastID(Stat.ID);

        setProjectileTargetPosition(kProjectileAttr);
        setProjectileOwner(kProjectileAttr);
        setProjectileAffectValue(kProjectileAttr);
        playAttackProjectile(kProjectileAttr, contactPos);

        GameHost.BeastSound.PlayAttackSFX(Stat.ID, attackHandType);

        // After each hit, the beast goes to AfterAttack unless it is escaping or force-idled,
        // because those states must not be overridden.
        if (CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
        {
            //지금 타겟이 죽었으면 공격을 중단하고 AfterAttack 으로 넘어간다 예전함수 = IsDeathTargetWreck
            SetCurrentState(ePawnState.Battle_AfterAttack);
        }
    }

    private void setProjectileTargetPosition(ProjectileAttr kProjectileAttr)
    {
        if (TargetWreck == null)
        {
            //Close타입 비스트가 spawn 상태에서 타겟이 디스폰 될 경우
            kProjectileAttr.TargetPosition = transform.position;
            kProjectileAttr.TargetPosition.x += kProjectileAttr.MoveDist;
            // Projectiles aim at the height of lane 0, whatever the target's own y.
            kProjectileAttr.TargetPosition.y = GameHost.BattleLaneHandler[0].y;
        }
        else
        {
            kProjectileAttr.TargetPosition = TargetWreck.transform.position;
            kProjectileAttr.TargetPosition.y = GameHost.BattleLaneHandler[0].y;
        }
    }

    private void setProjectileOwner(ProjectileAttr kProjectileAttr)
    {
        kProjectileAttr.Owner = gameObject;
    }

    private void setProjectileAffectValue(ProjectileAttr kProjectileAttr)
    {
        // Damage, crit and reward data are only written while the target is not in Battle_Death.
        if (TargetWreck.CurrentState != ePawnState.Battle_Death)
        {
            var isCritical = UnityEngine.Random.value <= Stat.CriChance;
            kProjectileAttr.AffectAmount = GetAttackPower();
            // A crit ratio of -1 marks a non-critical hit; otherwise the beast's CriRate is used.
            kProjectileAttr.CriRatio = isCritical ? Stat.CriRate : -1;
            kProjectileAttr.RewardChance = RewardChance.CreateRewardChance(Stat);
        }
    }

    private void playAttackProjectile(ProjectileAttr attr, Vector3 spawnPos)
    {
        ProjectilePool.PopObj(spawnPos, ProjectilePool.ProjectileRes, attr);
    }

    public float GetAttackPower()
    {
        float damage = Stat.Power;
        float addRatio = 1f;
        // The skill ratio applies only while this beast's OffensePowerUp skill is on.
        if (Skill.Attribute.SkillType == eSkillType.OffensePowerUp)
        {
            //기존 - 아군 일부, 원수대에 적용/ 12월 13일 스킬리뉴얼 최종 디자인 문서 -아군 전체/
            if (Skill.IsSkillOn)
            {
                addRatio = Skill.Attribute.Constant;
            }
        }

        //Whole: 적, 아군 전체에 적용
        if (GameHost.BattleBuffInfos.IsOnOffensePowerUpWhole)
        {
            // The battle-wide buff replaces the skill ratio rather than stacking with it. For
            // example, Power 100 with skill 1.5 gives 150, but with the whole buff at 1.2 active
            // it gives 120.
            addRatio = GameHost.BattleBuffInfos.OffensePowerUpWholeConstant;
        }

        //실제 공격 데미지에 버프 퍼센트만큼 추가
        damage *= addRatio;

        return damage;
    }

    public virtual void OnStepLand(float footPosX)
    {
        // Holds movement until OnStepDepart, so the beast pauses on each landed step.
        IsHoldMoving = true;

        BurstAroundTroopAndProb(footPosX, 4.0f);

        GameHost.BeastSound.PlayFootStepSFX(SelfData.ID);
    }

    public void OnStepLandForce()
    {
        // Forced burst: a 14-unit range centred on the beast, with no left margin.
        BurstAroundTroopAndProb(transform.position.x, 14.0f, true);
    }

    //전방 수영, 원거리->우측으로 충분히 멀리 있어야함.    
    private void BurstAroundTroopAndProb(float footPosX, float burstRangeX, bool isWithoutMargin = false)
    {
        var beastDBInfo = GameHost.GameDB.BeastDic[Stat.ID];

        // The left margin of 6 is applied to the range unless isWithoutMargin is set.
        Margin margin = new Margin(0f, 0f);
        margin.left = 6f;

        if (isWithoutMargin)
        {
            margin.left = 0.0f; //비스트 스틸
        }

        if (Stat.Role == eBeastRole.Long)
        {
            // Long-range beasts replace the passed range with 2, so their steps barely disturb
            // nearby units.
            burstRangeX = 2f; //원거리 공격하는 비스트라서 수영 범위 줄임
        }

        var range = RangeCreator.GetRangeX(eRangePivot.Center, footPosX, burstRangeX, margin);

        // Flying beasts burst flying units as well; ground beasts tell BurstTroopInRange to ignore
        // flying ones.
        var containsFlyingUnit = beastDBInfo.Role == eBeastRole.Fly;
        var ignoreFlyingUnit = !containsFlyingUnit;

        GameHost.BurstProbInRange(range, containsFlyingUnit);
        GameHost.BurstTroopInRange(range, ignoreFlyingUnit, containsFlyingUnit);
    }

    public virtual void OnWingFlap()
    {
        GameHost.BeastSound.PlayFootStepSFX(SelfData.ID);
    }

    public virtual void OnStepDepart()
    {
        IsHoldMoving = false;
    }

    public void OnFinishSkillAnimation()
    {
        // The finish callback is skipped in Escape or ForceIdle, but it is cleared in every case
        // so it never fires later.
        if (CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
        {
            OnSkillAnimationFinish();
        }
        OnSkillAnimationFinish = () => { };
    }

    /// <summary>
    /// bool 값으로 체력이 깎였는지의 여부를 return 해준다 깍인 경우 (True) 남아있는 경우 (false) 
    /// </summary>
    /// <param name="damage"></param>
    /// <returns></returns>
    public bool ReciveDamage(float damage)
    {
        // While invincibility is active, a shield-hit effect pops and true is returned without
        // touching stamina.
        bool IsActiveInvincibility = m_kInGameAffect.IsInvincibility();

        if (IsActiveInvincibility)
        {
            GameHost.BeastShieldAtkFXPool.PopObj(transform.position);
            return true;
        }

        bool IsDemageOn = false;
        Stat.Stamina -= damage;
        // Stamina left above zero updates the gauge and returns true. Reaching zero or below
        // clamps stamina to 0, returns false and enters Escape once. For example, 30 stamina
        // taking 30 damage escapes.
        if (Stat.Stamina > 0f)
        {
            MainGauge.Value = Stat.StaminaRate;
            SetStaminaGauge();
            IsDemageOn = true;
        }
        else
        {
            Stat.Stamina = 0f;
            MainGauge.Value = 0f;
            SetStaminaGauge();
            IsDemageOn = false;
            if (CurrentState != ePawnState.Battle_Escape)
            {
                SetCurrentState(ePawnState.Battle_Escape);
            }
        }

        return IsDemageOn;
    }

    public virtual void OnActiveSkill(Vector3 contactPos)
    {
        // One-shot skill callback: it fires with the contact point, then is reset so the next
        // skill must register a new handler.
        OnShootSkill(contactPos);
        OnShootSkill = pos => { };
    }

    public void Invincibility(bool bActive)
    {
        m_kInvincibilityFXObject.SetActive(bActive);
    }

    private void setShadowPosition(float offsetY)
    {
        Vector3 position = shadowTransform.position;
        position.y += offsetY;
        shadowTransform.position = position;
    }

    private void setShadowMarker()
    {
        ShadowMarker shadow = GetComponentInChildren<ShadowMarker>();
        if (shadow != null)
        {
            shadowTransform = shadow.transform;
        }
    }

    public override void SetFaceDir(Vector3 _faceDir)
    {
        base.SetFaceDir(_faceDir);

        // Passes the horizontal facing to the animator so the animation can match the direction.
        Animator.SetFloat("HorizonVector", _faceDir.x);
    }

    public void SetEnableAutoFaceMotion(bool autoBlinkAndMouth)
    {
        // Single flag turns on both the blink and the mouth timers.
        SetEnableAutoFaceMotion(autoBlinkAndMouth, autoBlinkAndMouth);
    }

    public void SetEnableAutoFaceMotion(bool autoBlink = true, bool autoMouth = true)
    {
        // Each enabled motion schedules its first Invoke; the handlers then reschedule themselves
        // while AutoFaceMotion stays true.
        AutoFaceMotion = true;
        if (autoBlink)
        {
            float time = 0.5f + UnityEngine.Random.value * 3f;
            Invoke("SetFaceBlink", time);
        }
        if (autoMouth)
        {
            float time = 5f + UnityEngine.Random.value * 10f;
            Invoke("SetFaceOpenMouth", time);
        }
    }

    public void SetDisableAutoFaceMotion()
    {
        AutoFaceMotion = false;
        // Clearing the flag stops the timer chains at their next tick; zeroing animator layer 2's
        // weight hides the face layer immediately.
        Animator.SetLayerWeight(2, 0f);
    }

    public void SetFaceBlink()
    {
        // Returning here without rescheduling is what ends the blink loop.
        if (!AutoFaceMotion) return;

        // The trigger is skipped while the animator is inactive, but the next blink is still
        // scheduled 0.5 to 3.5 seconds later.
        if (Animator.isActiveAndEnabled)
        {
            Animator.SetLayerWeight(2, 1f);
            Animator.SetTrigger("Blink");
        }
        float time = 0.5f + UnityEngine.Random.value * 3f;
        Invoke("SetFaceBlink", time);
    }

    public void SetFaceOpenMouth()
    {
        // Returning here without rescheduling is what ends the mouth loop.
        if (!AutoFaceMotion) return;

        if (Animator.isActiveAndEnabled)
        {
            Animator.SetLayerWeight(2, 1f);
            Animator.SetTrigger("OpenMouth");
        }
        // The mouth opens far less often than the eyes blink: every 5 to 15 seconds.
        float time = 5f + UnityEngine.Random.value * 10f;
        Invoke("SetFaceOpenMouth", time);
    }
}
