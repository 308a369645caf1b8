/*
 * Sets up and runs a single battle troop. InitializeWholeInfo wires its marker children, three FSM
 * states, its attack attributes and an attack executor chosen by fire type, and
 * InitializeTransform then places it on its lane. AttemptAttack runs the executor as a coroutine,
 * and the executor calls back into reboundTroop and setFireLocueSortingOrder on each shot. Flying
 * troops turn toward nearby beasts through UpdateFlyTypeDirection. Burst swaps the body for debris
 * or hides it, then moves the troop from the generator's live list to its destroy-reservation
 * list.
 */
using UnityEngine;

public class Troop : Wreck
{
    public TroopAttackAttr Attr { get; private set; }
    public eTroopSize Size { get; private set; }
    public eTroopRole Role { get; private set; }
    public int AttachedLane { get; private set; }

    public bool IsRequestReward { get; set; }

    #region Properties
    public bool IsGroundRole
    {
        get { return Role == eTroopRole.Ground ? true : false; }
    }
    public bool IsLookAtLeft
    {
        // A FaceDir.x of exactly zero counts as facing right.
        get
        { return FaceDir.x < 0 ? true : false; }
    }
    /// <summary>
    /// Gives the left edge of the collider on x, measured from the transform position rather than
    /// the bounds centre: a position of 5 with a half-width of 1.5 gives 3.5.
    /// </summary>
    public float CollisionPoint
    {
        get
        {
            Vector3 pos = this.transform.position;
            return pos.x - this.Coll2D.bounds.extents.x;
        }
    }
    #endregion
    #region External Called Method - Initialize
    /// <summary>
    /// The order matters. Initialize must find the marker children first, and
    /// initializeAttackAttribute must run before InitializePlayValues because createTroopExecutor
    /// reads Attr. The state is set to Battle_Idle last, once every state has been registered.
    /// </summary>
    public void InitializeWholeInfo(WreckStatus wreckStatus, TroopDB troopDB, int laneNum)
    {
        Initialize();
        InitializeFSMStates();
        InitializeWreckInfo(wreckStatus);
        initializeAttackAttribute(troopDB);
        InitializePlayValues(troopDB, laneNum);
        //Destory될 때 상태만 원상복귀시키게끔
        InitializeState(ePawnState.Battle_Idle);
    }
    //Initialize로 시작하는 함수는 한번만 Call되는 구조
    public override void Initialize()
    {
        base.Initialize();

        // The prefab must have PivotMarker and DebrisMarker children; if either is missing, the
        // lookup returns null and the next lines throw.
        PivotMarker pivot = this.gameObject.GetComponentInChildren<PivotMarker>();
        DebrisMarker debris = this.gameObject.GetComponentInChildren<DebrisMarker>();

        this.PivotTrans = pivot.transform;
        this.DebrisObj = debris.gameObject;
        this.DebrisObj.SetActive(false);
        this.SetActiveMainGaugeBar(false);

        SetFaceDir(Vector3.left);

        this.debrisRenderer = this.DebrisObj.GetComponent<SpriteRenderer>();
        this.debirsSprites = App.Instance.FXElements.ProbDebris;
    }
    //FSM Initialize
    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new TroopStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new TroopStateBattle_Attack(this));
        StateList.Add(ePawnState.Battle_Death, new TroopStateBattle_Death(this));
    }
    private void initializeAttackAttribute(TroopDB troopDB)
    {
        this.Attr = new TroopAttackAttr();
        this.Attr.Initialize(this, troopDB);
    }
    public void InitializePlayValues(TroopDB troopDB, int laneNum)
    {
        AttachedLane = laneNum;
        this.Size = troopDB.Size;
        this.Role = troopDB.Role;
        this.attackExecutor = this.createTroopExecutor();

        //Destory Predefined Data
        TroopPredefinedData predefinedData = this.gameObject.GetComponent<TroopPredefinedData>();
        // The predefined data component is removed after setup; a troop without one is left as it
        // is.
        if (predefinedData != null) Destroy(predefinedData);
    }
    /// <summary>
    /// Normal attacks read Stat.Power on every hit, so this value takes effect for them at once;
    /// the missile executor keeps the power it was given when InitializePlayValues created it.
    /// </summary>
    public void InitializeStatusPower(float targetDPS)
    {
        float oneShotAttkCnt = Attr.OneTimeAttackCount;
        // Converts a wanted damage per second into per-hit power, using the number of shots per
        // volley and the delay between volleys.
        float calcedPowerFromDPS = GameHost.GameDB.GetDamageByDPS(targetDPS, oneShotAttkCnt, Attr.AttackDelay);
        Stat.Power = calcedPowerFromDPS;
    }

    public void InitializeTransform(SpawnUnit spawnUnit, SpawnArea spawnArea, bool isIncreaseFlyTroopPosY)
    {
        float height;
        Vector3 lanePos = GameHost.BattleLaneHandler[AttachedLane];
        height = lanePos.y;
        
        float fHighAdd = 0.0f;
        if (isIncreaseFlyTroopPosY)
        {
            // Flying troops sit a fixed height above the lane, higher when the caller asks for the
            // raised placement; ground troops sit on the lane line itself.
            fHighAdd = IsGroundRole ? 0.0f : 11.0f;
        }
        else
        {
            fHighAdd = IsGroundRole ? 0.0f : 8.0f;
        }

        Vector3 desiredPos = this.transform.position;
        // x is the spawn area's centre plus the unit's local x offset, so units keep their layout
        // inside the area; z is flattened to 0.
        desiredPos.x = spawnArea.Center + spawnUnit.transform.localPosition.x;
        desiredPos.y = height + fHighAdd;
        desiredPos.z = 0.0f;
        this.transform.position = desiredPos;
        // The scale is reset to a positive 10, so the sprite shows unmirrored until setDirection
        // flips it.
        this.transform.localScale = Vector3.one * 10.0f;
    }
    #endregion
    #region External Called Method - Attack/Burst/FlyTypeFaceDirection
    public void AttemptAttack()
    {
        StartCoroutine(this.attackExecutor.ExecuteAttack());
    }
    public void Burst()
    {
        burst();

        // The Contains checks make repeated calls harmless: the troop leaves the live list once
        // and is reserved for destruction only once.
        if (GameHost.BattleTroopGenerator.GenerateTroops.Contains(this))
            GameHost.BattleTroopGenerator.GenerateTroops.Remove(this);
        if (!GameHost.BattleTroopGenerator.ReserveDestroyTroops.Contains(this))
            GameHost.BattleTroopGenerator.ReserveDestroyTroops.Add(this);
    }
    public void BurstWithoutGenerator()
    {
        burst();
    }
    private void burst()
    {
        if (this.IsGroundRole)
        {
            // With ints, Random.Range excludes the upper bound, so any index of the debris array
            // can be picked; the array must not be empty.
            int idx = Random.Range(0, this.debirsSprites.Length);
            this.debrisRenderer.sprite = this.debirsSprites[idx];
            this.debrisRenderer.sortingOrder = -6;
            this.DebrisObj.SetActive(true);
        }
        else
            this.DebrisObj.SetActive(false);

        this.PivotTrans.gameObject.SetActive(false);

        // The int range adds a suffix of 1 or 2.
        string SFX_DESTROY = "Battle_Troop_Destory" + Random.Range(1, 3);
        GameHost.PlaySFX(eSFX_Priority.Normal, SFX_DESTROY);
    }
    
    /// <summary>
    /// 캐릭터 주변 [타겟이 있다면 그 타겟과 마주보고] [없다면 FaceDir을 고정]
    /// </summary>
    public void UpdateFlyTypeDirection()
    {
        if (IsGroundRole) return;

        float curPosX = this.transform.position.x;
        float range = Attr.AttackRange;

        // The left span is checked first, so beasts on both sides make the troop face left. If
        // neither side has a beast, FaceDir is left unchanged.
        float checkRangeMinEdgeX = curPosX - range;
        Beast[] findBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(checkRangeMinEdgeX, curPosX);

        if (findBeasts != null)
        {
            SetFaceDir(Vector3.left);
            setDirection();
            return;
        }
        else
        {
            float checkRangeMaxEdgeX = curPosX + range;
            Beast[] findBeasts2 = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(curPosX, checkRangeMaxEdgeX);
            if (findBeasts2 != null)
            {
                SetFaceDir(Vector3.right);
                setDirection();
                return;
            }
        }
    }
    private void setDirection()
    {
        Vector3 localScale = this.transform.localScale;
        float absScale = Mathf.Abs(localScale.x);

        // Facing right gives a negative x scale and facing left a positive one, with the size
        // kept: a scale of 10 facing right becomes -10.
        if (this.FaceDir.x > 0)
            localScale.x = absScale * -1f;
        else
            localScale.x = absScale;

        this.transform.localScale = localScale;
    }
    //우선순위 : 배경물 1 / 아스팔트 2 / 구조물 3/ 병정과 보스 4
    //플레이어 라인 번호 : 아스팔트0, 구조물1, 병정2
    private void setFireLocueSortingOrder(FXDeactiveSelf locusFx)
    {
        ParticleSystemRenderer renderer = locusFx.GetComponent<ParticleSystemRenderer>();
        // Lanes outside 0 to 5 keep the renderer's existing sorting order.
        if (AttachedLane == 0 || AttachedLane == 1)         //아스팔트 구조물
            renderer.sortingOrder = -1;
        else if (AttachedLane == 2 || AttachedLane == 3)    //병정 구조물
            renderer.sortingOrder = -3;
        else if (AttachedLane == 4 || AttachedLane == 5)    //아스팔트 구조물
            renderer.sortingOrder = -5;
    }

    private void reboundTroop(bool isStart)
    {
        // The start of a shot nudges the troop 0.35 to the right and the end nudges it back by the
        // same amount, so a matched pair leaves its position unchanged.
        float deltaX = !isStart ? -0.35f : 0.35f;
        Vector3 thisPos = this.transform.position;
        thisPos.x += deltaX;
        this.transform.position = thisPos;
    }

    /// <summary>
    /// 설계도를 바탕으로 어떤 특수공격을 사용힐 것인지를 결정한다.
    /// </summary>
    private ITroopAttack createTroopExecutor()
    {
        // Fire types other than Normal and Missile leave the executor null.
        ITroopAttack ret = null;
        if (Attr.FireType == eTroopFire.Normal)
        {
            ret = new TroopNormalAttack(this, Attr.OneTimeAttackCount, Attr.FireSpawn, reboundTroop, setFireLocueSortingOrder);
        }
        else if (Attr.FireType == eTroopFire.Missile)
        {
            ret = new TroopMissileAttack(this, Stat.Power, reboundTroop, setFireLocueSortingOrder);
        }

        return ret;
    }
        
    public void PlayShootSound()
    {
        string SFX_SHOOT = string.Empty;

        if (IsGroundRole == true)   //땅발사체
            SFX_SHOOT = "Battle_Troop_Shoot";
        else//공중 발사체
            SFX_SHOOT = "Battle_TroopB_Shoot";

        SFX_SHOOT += Random.Range(1, 5);

        App.Instance.Sound.Fx.Play(eSFX_Priority.Low, SFX_SHOOT, 0.0f, false);
    }
    #endregion
    public void PlayTroopExplosionFX(System.Action requestGold)
    {
        Vector3 pos = this.transform.position;

        // Flying troops use the flying-death pool and ground troops the small building-death pool;
        // requestGold is passed on to the pooled FX, which plays after a random delay of up to 0.2
        // seconds.
        if (IsGroundRole == false)
            GameHost.TroopFlyingDeathFXPool.PopObjRandomDelay(pos, 0.0f, 0.2f, requestGold);
        else if (IsGroundRole == true)
            GameHost.BuildingDeathSmallFXPool.PopObjRandomDelay(pos, 0.0f, 0.2f, requestGold);
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    private void OnDrawGizmos() { }

    #region Variables
    private ITroopAttack attackExecutor;

    //Etc
    private SpriteRenderer debrisRenderer;
    private Sprite[] debirsSprites;
    #endregion
}
