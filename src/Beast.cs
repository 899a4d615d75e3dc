/*
 * Drives one battle beast: setup, lane placement, walking, attacks, skills, stamina and face
 * animation. InitializeWholeInfo builds it in a fixed order. It stores Stat first because the
 * scale, gauge, skill and pool setup all look up Stat.ID or Stat.Role, and it registers the FSM
 * states before entering the initial state. Animation events (OnStepLand, OnStepDepart,
 * OnAttackA/B, OnFinishSkillAnimation, OnActiveSkill) call back into the beast, and state changes
 * go through SetCurrentState. OnStageChange, OnSkillAnimationFinish and OnShootSkill are one-shot:
 * each is replaced with a no-op right after it fires. Camera hints leave through
 * OnBehaviorScoreMic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Beast : Pawn
{
    /// <summary>
    /// Publishes camera ScorePeriod hints from MoveScoreSay and UpdateBehaviorScore; listeners
    /// subscribe through OnBehaviorScoreBroadcaster.
    /// </summary>
    public Broadcaster<ScorePeriod>.MIC OnBehaviorScoreMic = new Broadcaster<ScorePeriod>.MIC();

    /// <summary>
    /// Invoked by ListenToStageChangeEvent and then reset to a no-op, so handlers added during a
    /// stage run once, at the next stage change.
    /// </summary>
    public System.Action OnStageChange = ()=>{};

    /// <summary>
    /// One-shot callback fired by OnFinishSkillAnimation. It has no initial value, so it must be
    /// assigned before the first skill animation ends.
    /// </summary>
    public System.Action OnSkillAnimationFinish;

    /// <summary>
    /// One-shot callback fired by OnActiveSkill with the skill contact point, then reset to a
    /// no-op.
    /// </summary>
    public System.Action<Vector3> OnShootSkill = (Vector3 contactPos) => {};

    public BeastData SelfData;

    private bool isDrawGizmos = true;

    /// <summary>
    /// Attack triggers that Attack uses in turn; curAttackAnimIndex holds the next one to use.
    /// </summary>
    private string[] attackAnimNames = new string[] { "Attack_1", "Attack_2" };
    private int curAttackAnimIndex;

    private AttackSpeedUpEntity m_kAttackSpeedUpEntity;
    private FXDestroySelf m_kAttackSpeedUpCircleFX;
    /// <summary>
    /// Circle FX spawned by the first attack-speed buff. While it is non-null no further circle is
    /// spawned; ListenToStageChangeEvent clears it.
    /// </summary>
    private GameObject m_kCreatedAttackSpeedUpCircleFX;

    #region Life Cycle
    Transform shadowTransform;

    /// <summary>
    /// Gauge scale captured by ScaleUpByOffensePowerUpSkill and restored by BackOriginScaleToBeast.
    /// </summary>
    Vector3 gaugeOriginScale;

    private InGameAffect m_kInGameAffect;
    private GameObject m_kInvincibilityFXObject;

	#endregion Life Cycle

	#region Properties

    public BeastStatus Stat { get; set; }

    public BeastPlayStatus PlayStat { get; set; }

    public BeastSkill Skill { get; private set; }

    public Wreck TargetWreck { get; set; }

    public bool IsFullStamina { get; set; }

    public ProjectilePool ProjectilePool { get; private set; }

    public bool AutoFaceMotion { get; set; }

    public Broadcaster<ScorePeriod> OnBehaviorScoreBroadcaster{ get { return OnBehaviorScoreMic.Broadcaster; } }

    public bool IsRoleByFly { get { return Stat.Role == eBeastRole.Fly; } }
    public bool IsRoleByFlyOrLong { get { return Stat.Role == eBeastRole.Fly || Stat.Role == eBeastRole.Long; } }

    /// <summary>
    /// Forward reach along the facing axis: position x times FaceDir.x plus AttackRange. At x = 10,
    /// facing right (1), with range 2, this gives 12.
    /// </summary>
    public float AttackRangeWithPos {
        get {
            Vector3 myPos = transform.position;
            return myPos.x * this.FaceDir.x + this.PlayStat.AttackRange;
        }
    }

    /// <summary>
    /// Random point up to 2 units left or right of the beast and up to 5 units above it.
    /// </summary>
    public Vector2 RandomHitPos {
        get {
            Vector2 res = transform.position;
            res.x += UnityEngine.Random.Range(-2f, 2f);
            res.y += UnityEngine.Random.Range(0f, 5f);
            return res;
        }
    }

    /// <summary>
    /// Rolled again on every read: true with probability CriChance, so 0.2 is true about one time
    /// in five.
    /// </summary>
    public bool hasCriticalChance
    {
        get { return Stat.CriChance > UnityEngine.Random.value; }
    }

    /// <summary>
    /// Reads the AttackSpeedUpEntity, which exists only after InitializeBeastSkill.
    /// </summary>
    public float AttackSpeedUpWaitTime
    {
        get { return m_kAttackSpeedUpEntity.WaitTime; }
    }

    public Vector3 OriginScale { get; private set; }

    /// <summary>
    /// True between a foot landing and the next departure; Move does nothing while it is set.
    /// </summary>
    public bool IsHoldMoving { get; set; }

	#endregion Properties

	#region BasicState

    /// <summary>
    /// Stat is stored before Initialize because its scale and gauge setup read Stat.ID and
    /// Stat.Role. The battle states are registered before InitializeState so the initial state is
    /// already in StateList.
    /// </summary>
    public void InitializeWholeInfo(BeastData _beastData, BeastStatus _beastStatus, ePawnState initState)
    {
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

        // The starting sprite tint comes from the battle's TimeColorChanger; new beasts face
        // right.
        Color defaultColor = GameHost.Bind.Battle.TimeColorChanger.GetCurrentPawnAddColor(1);
        this.SetSpriteColor(defaultColor);
        SetFaceDir(Vector3.right);
        setShadowMarker();

        m_kInGameAffect = InGameAffect.Instance;
    }

    public void InitializeBeastData(BeastData beastData)
    {
        SelfData = beastData;
        PlayStat = new BeastPlayStatus();

        // The gauge is synced only when MainGauge exists, whereas initializeGauge uses MainGauge
        // without a check.
        if(MainGauge != null)
        {
            SetStaminaGauge();
        }
    }

    public void InitializeBeastSkill()
    {
        // The skill attribute is looked up by beast ID, and the try spots come from the shared
        // generator; ListenToStageChangeEvent refreshes TrySpots at each stage change.
        BeastSkillAttr skillAttr = GameHost.GameDB.GetSkillAttrByBeastID(Stat.ID);
        List<SkillTrySpotInfo> skillTrySpots = GameHost.SkillTrySpotGenerator.SkillTrySpotInfos;

        Skill = new BeastSkill(skillAttr, skillTrySpots);

        // The attack-speed entity combines Stat.AfterAttack with the same skill attribute;
        // ListenToStageChangeEvent resets it.
        m_kAttackSpeedUpEntity = new AttackSpeedUpEntity(Stat.AfterAttack , skillAttr);
        m_kAttackSpeedUpCircleFX = App.Instance.FXElements.BeastSkillAttackSpeedUpCircleFX;
    }

    /// <summary>
    /// Every beast gets the same eight battle states; only Battle_AfterSkill depends on the beast.
    /// </summary>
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

        // One beast ID gets a RushAttack after-skill; every other ID gets None.
        if(Stat.ID == 1000351)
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
        Transform parentsTransform = GameHost.Bind.Battle.BeastsProjectilePool;
        // The pool is created for this beast ID under the battle's projectile parent, and
        // OnDestroy destroys it together with the beast.
        this.ProjectilePool = global::ProjectilePool.CreatePoolByBeastID(Stat.ID, "BeastProjectilePool", parentsTransform, 3, 1);
    }

    void initializeOutLine()
    {
        PawnOutline outline = this.gameObject.AddComponent<PawnOutline>();
        outline.OutColor = Color.white;
        outline.Width = 1.03f;
        outline.AdjustOutline = new Vector3(0f, 0.06f, 0f);
        outline.Initialize();
    }

    void initializeGauge()
    {
        // The shift is relative, so each call lowers the gauge another 0.04.
        MainGauge.transform.localPosition += new Vector3(0f, -0.04f, 0f);
        MainGauge.transform.localScale = GameHost.BattleBeastScaler.FindBeastGaugeScale(Stat.ID, Stat.Role);
        MainGauge.GaugeColor = Color.yellow;
    }

    public void InitializeBeastScale()
    {
        OriginScale = GameHost.BattleBeastScaler.FindBeastScale(Stat.ID, Stat.Role);

        transform.localScale = OriginScale;
    }

    /// <summary>
    /// Creates a hidden copy of the shield FX as a child, centered on the beast and sized by the
    /// default gauge scale; Invincibility shows or hides it.
    /// </summary>
    public void InitializeInvincibilityObject()
    {
        FXElements fxElements = App.Instance.FXElements;
        FXDeactiveSelf fxDeactiveSelf = fxElements.SupportFireShieldFX;

        m_kInvincibilityFXObject = GameObject.Instantiate(fxDeactiveSelf.gameObject);
        Transform invincibilityTransform = m_kInvincibilityFXObject.transform;

        invincibilityTransform.SetParent(this.transform);
        invincibilityTransform.localPosition = Vector3.zero;
        invincibilityTransform.localScale = Vector3.one * GameHost.BattleBeastScaler.GAUGE_DEFAULT_SCALE;

        m_kInvincibilityFXObject.SetActive(false);
    }

    /// <summary>
    /// Flyers are raised 6 units. The shadow, found under this object by setShadowMarker, is first
    /// lowered 6 so it ends at the original lane height once the beast moves up. A flyer therefore
    /// needs a ShadowMarker, because setShadowPosition reads shadowTransform.
    /// </summary>
    public void SetPositionByLane(Vector3 spawnPos)
    {
        if (this.Stat.Role == eBeastRole.Fly)
        {
            float OFFSET_Y = 6f;
            spawnPos.y += OFFSET_Y;
            setShadowPosition(OFFSET_Y * -1);
        }

        transform.position = spawnPos;
    }

    void setShadowPosition(float offsetY)
    {
        Vector3 pos = shadowTransform.position;
        pos.y += offsetY;
        this.shadowTransform.position = pos;
    }

    /// <summary>
    /// Range is the role default, randomly spread by ±15%, plus 0.6 per lane number. Tank (2) with
    /// Random.value 0.75 gives 2 + 0.25·2·2·0.15 = 2.15, and lane 2 adds 1.2 for 3.35.
    /// </summary>
    public void SetPlayStatusByLane(LaneInfo laneInfo)
    {
        PlayStat.CurStageLaneIndex = laneInfo.LaneNumber;

        float defaultRange;
        switch(this.Stat.Role)
        {
            case eBeastRole.Tank:   defaultRange = 2f;      break;
            case eBeastRole.Close:  defaultRange = 2.5f;    break;
            case eBeastRole.Fly:    defaultRange = 16f;     break;
            case eBeastRole.Long:   defaultRange = 20f;     break;
            default:                defaultRange = 1f;      break;
        }
        float range = (defaultRange + (UnityEngine.Random.value - 0.5f) * 2 * defaultRange * 0.15f);
        PlayStat.AttackRange = range + laneInfo.LaneNumber * 0.6f;
    }

    /// <summary>
    /// Resets the beast for a new stage: it pulls back projectiles, unblocks walking, sets standby,
    /// runs pending stage handlers, refreshes try spots, removes circle markers and clears
    /// attack-speed state.
    /// </summary>
    public void ListenToStageChangeEvent()
    {
        this.ProjectilePool.gameObject.SendMessage("ForcePushWholeProjectile");

        this.IsHoldMoving = false;
        PlayStat.IsStandBy = true;
        Skill.ProjectileAttr = null;
        // The handlers are invoked before the reset below, so the ones queued during the stage run
        // exactly once.
        OnStageChange.Invoke();
        OnStageChange = ()=>{};
        Skill.TrySpots = GameHost.SkillTrySpotGenerator.SkillTrySpotInfos;

        // Destroys every FXCircleMarker under the beast. The created-circle field is cleared
        // afterwards so that the next attack-speed buff spawns a fresh circle.
        FXCircleMarker[] ringMarker = this.gameObject.GetComponentsInChildren<FXCircleMarker>();
        if(ringMarker != null)
        {
            for (int i = 0; i < ringMarker.Length; i++)
	        {
                ringMarker[i].gameObject.SetActive(false);
                GameObject.Destroy(ringMarker[i].gameObject);
	        }
        }

        m_kCreatedAttackSpeedUpCircleFX = null;
        m_kAttackSpeedUpEntity.ResetValue();
    }

    /// <summary>
    /// Stamina grows by the DB battle recovery plus seven times StaminaPerLv, with no cap here;
    /// with StaminaPerLv 3 the second term is 21.
    /// </summary>
    public void RecoveryStaminaByStageChange()
    {
        int beastID = this.SelfData.ID;
        Stat.Stamina += GameHost.GameDB.GetBeastBattleRecovery(beastID);
        Stat.Stamina += GameHost.GameDB.BeastDic[beastID].StaminaPerLv * 7;

        this.MainGauge.Value = Stat.StaminaRate;
        this.SetStaminaGauge();
    }

    /// <summary>
    /// The ratio uses SelfData.Stamina against the DB maximum. Below 1 the gauge is shown and
    /// IsFullStamina is false. At 1 or more the gauge fades, IsFullStamina is set and
    /// SelfData.Stamina is clamped, so 120 of 100 becomes 100.
    /// </summary>
    public void SetStaminaGauge()
    {
        float currentStamina = SelfData.Stamina;
        float maxStamina = GameHost.GameDB.GetBeastMaxStamina(SelfData.ID);
        float gaugeRatio = currentStamina / maxStamina;

        this.MainGauge.Value = gaugeRatio;

        if(gaugeRatio < 1)
        {
            this.MainGauge.SetActiveAlpha();
            IsFullStamina = false;
        }
        else
        {
            this.MainGauge.SetDeactiveAlpha();
            IsFullStamina = true;
            this.SelfData.Stamina = maxStamina;
        }
    }

    public void SetEnterMoveState()
    {
        this.Animator.SetBool("IsMove", true);
        Stat.SetMoveSpeedCondition();
        this.SetFaceDir(Vector3.right);
        this.OnStepDepart();
        this.SetEnableAutoFaceMotion(true, false);
    }

    /// <summary>
    /// Move selects CameraMoveScorePeriods and any other act type selects ZoomInOutScorePeriods; a
    /// state missing from the dictionary throws KeyNotFoundException.
    /// </summary>
    public void UpdateBehaviorScore(eCameraActType actType, eBehaviorState state, Vector3 targetPos)
    {
        Dictionary<eBehaviorState, ScorePeriod> periods = null;
        if(actType == eCameraActType.Move)
        {
            periods = GameHost.BehaviorScore.CameraMoveScorePeriods;
        }
        else
        {
            periods = GameHost.BehaviorScore.ZoomInOutScorePeriods;
        }

        ScorePeriod result = periods[state];
        result.Position = targetPos;

        OnBehaviorScoreMic.Say(result);
    }

	#endregion BasicState

	#region Skill
	public void SetAnimatorBySkill()
    {
        this.Animator.SetBool("IsMove", false);
        this.Animator.SetTrigger("Skill_A");
        this.playEyeTwinkleBySkillStartSFX();
    }

    void playEyeTwinkleBySkillStartSFX()
    {
        string key = "Battle_Beast_Skill_Start";
        GameHost.PlaySFX(eSFX_Priority.High, key);
    }

	public void SetAnimatorByEscapeStart()
    {
        this.Animator.SetBool("IsMove", true);
        this.Animator.Play("Beast_Walk");
    }
	#endregion Skill

	#region Buff

    /// <summary>
    /// Only switches the game-speed buff off through GameDB; no field of this beast changes.
    /// </summary>
    public void SetAnimationSpeed()
    {
        GameHost.GameDB.SetGameSpeedBuff(false);
    }

	#endregion Buff

    #region UI
    /// <summary>
    /// The new scale is uniform, x·(1 + SKILL_SCALE_UP_RATIO): an origin x of 1.2 with ratio 0.25
    /// gives 1.5. The gauge scale is captured here for BackOriginScaleToBeast.
    /// </summary>
    public void ScaleUpByOffensePowerUpSkill()
    {
        Vector3 originScale = this.OriginScale;
        gaugeOriginScale = this.MainGauge.transform.localScale;

        float scaleRatio = originScale.x + (originScale.x * PlayStat.SKILL_SCALE_UP_RATIO);
        this.transform.localScale = new Vector3(scaleRatio, scaleRatio, scaleRatio);
        this.MainGauge.transform.localScale = gaugeOriginScale;
    }

    /// <summary>
    /// Expects ScaleUpByOffensePowerUpSkill to have run first, since gaugeOriginScale is captured
    /// only there and holds Vector3.zero before that.
    /// </summary>
    public void BackOriginScaleToBeast()
    {
        this.transform.localScale = this.OriginScale;
        this.MainGauge.transform.localScale = gaugeOriginScale;
    }

    #region AttackSpeedUp
    /// <summary>
    /// AttackSpeedUp buffs this beast, AttackSpeedUpWhole applies this beast's entity to every
    /// alive beast, and other skill types do nothing.
    /// </summary>
    public void AttackSpeedUp()
    {
        switch (Skill.Attribute.SkillType)
        {
            case eSkillType.AttackSpeedUp:
                this.AttackSpeedUp(m_kAttackSpeedUpEntity);
                break;
            case eSkillType.AttackSpeedUpWhole:
                this.AllAttackSpeedUp();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Copies kEntityData into this beast's entity; when called from AttackSpeedUp() that is the
    /// entity itself. The circle FX spawns only once until the stage reset.
    /// </summary>
    void AttackSpeedUp(AttackSpeedUpEntity kEntityData)
    {
        m_kAttackSpeedUpEntity.ApplyValue(kEntityData);

        if (m_kCreatedAttackSpeedUpCircleFX == null)
        {
            m_kCreatedAttackSpeedUpCircleFX = GameHost.PlayFX(m_kAttackSpeedUpCircleFX.gameObject, transform.position, transform);
        }
    }

    void AllAttackSpeedUp()
    {
        List<Beast> aliveBeasts = GameHost.BattleBeastGenerator.Finder.FindAliveBeasts();
        int max = aliveBeasts.Count;
        for (int i = 0; i < max; ++i)
        {
            aliveBeasts[i].AttackSpeedUp(m_kAttackSpeedUpEntity);
        }
    }

    #endregion
    #endregion

    #region MonoBehaviour

    /// <summary>
    /// CancelInvoke stops the pending SetFaceBlink and SetFaceOpenMouth timers.
    /// </summary>
    public virtual void OnDestroy()
    {
        if(this.ProjectilePool != null)
        {
            GameObject.Destroy(this.ProjectilePool.gameObject);
        }

        CancelInvoke();
    }

    void OnDrawGizmos()
    {
        if(isDrawGizmos == false){ return; }
        if(PlayStat == null){ return; }
    }

    #endregion

    #region Animation Method and EventFire

    #region Move

	/// <summary>
	/// Beasts advance only between step events, because OnStepLand sets IsHoldMoving and
	/// OnStepDepart clears it.
	/// </summary>
	public void Move()
    {
        if( IsHoldMoving == true ) { return; }

        this.move(Stat.MoveSpeed);
        this.MoveScoreSay();
    }

    /// <summary>
    /// Moves right by speed times deltaTime whatever the facing; speed 3 over a 0.02 s frame gives
    /// 0.06 units.
    /// </summary>
    void move(float moveSpeed)
    {
        Vector3 pos = transform.position;
        float distDepartTime = Time.deltaTime * moveSpeed;
        pos.x += Vector3.right.x * distDepartTime;

        transform.position = pos;
    }

    /// <summary>
    /// Only beasts past x = 0 send hints. Fly and Long use NearSky and the rest use Near, and the
    /// point leads the beast by 8, so x = 10 reports 18.
    /// </summary>
    public void MoveScoreSay()
    {
        Vector3 myPos = this.transform.position;
        if(myPos.x <= 0){ return; }

        BehaviorScore score = GameHost.BehaviorScore;
        eBehaviorState focus = (this.SelfData.Role != eBeastRole.Fly && this.SelfData.Role != eBeastRole.Long) ? eBehaviorState.Near : eBehaviorState.NearSky;
        ScorePeriod result = score.CameraMoveScorePeriods[focus];
        float cameraLeadX = 8f;
        myPos.x += cameraLeadX;
        result.Position = myPos;

        OnBehaviorScoreMic.Say(result);
    }
    #endregion

    #region Attack
    /// <summary>
    /// healValPer is a fraction of MaxStamina, capped at the maximum: 0.1 of 200 adds 20.
    /// </summary>
    public void Heal(float healValPer)
    {
        float healVal = Stat.MaxStamina * healValPer;
        Stat.Stamina += healVal;
        if(Stat.Stamina > Stat.MaxStamina) Stat.Stamina = Stat.MaxStamina;
        this.SetStaminaGauge();
    }

    /// <summary>
    /// The popup gets the requested amount, not the capped gain: at 95 of 100, healing 10 still
    /// shows 10.
    /// </summary>
    public void HealByHealer(float healAmount, Action<float, Vector2> healPopMsg)
    {
        Stat.Stamina += healAmount;
        if (Stat.Stamina > Stat.MaxStamina) Stat.Stamina = Stat.MaxStamina;
        this.SetStaminaGauge();

        healPopMsg(healAmount, transform.position);
    }

    public void Attack()
    {
        this.Animator.SetBool("IsMove", false);
        
        // While the attack-speed skill is on, Animator.speed becomes Constant minus 1, so a
        // Constant of 2.5 gives 1.5; nothing here sets it back.
        if(Skill.IsSkillOn && Skill.Attribute.SkillType == eSkillType.AttackSpeedUp)
        {
            this.Animator.speed = (float)Skill.Attribute.Constant - 1;
        }

        // The modulo before use keeps the index in range, so the triggers alternate Attack_1,
        // Attack_2, Attack_1.
        curAttackAnimIndex %= attackAnimNames.Length;
        this.Animator.SetTrigger(attackAnimNames[curAttackAnimIndex++]);
    }
    
    virtual public void OnAttackA(Vector3 contactPos)
    {
        this.HitTarget(contactPos, eAttackHand.OnAttackA);
    }

    virtual public void OnAttackB(Vector3 contactPos)
    {
        this.HitTarget(contactPos, eAttackHand.OnAttackB);
    }

    protected void HitTarget(Vector2 contactPos, eAttackHand attackHandType)
    {
        // With no target no projectile is fired, but the attack cycle still moves on unless the
        // beast is escaping or force-idled.
        if(TargetWreck == null)
        {
            if(CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
            {
                SetCurrentState(ePawnState.Battle_AfterAttack);
            }

            return;
        }

        // Fills the attribute's target, owner and damage, then pops a projectile from the pool at
        // the contact point.
        ProjectileAttr kProjectileAttr = GameHost.GameDB.GetProjectileAttrByBeastID(Stat.ID);
        setProjectileTargetPosition(kProjectileAttr);
        setProjectileOwner(kProjectileAttr);
        setProjectileAffectValue(kProjectileAttr);

        this.playAttackProjectile(kProjectileAttr, contactPos);
        GameHost.BeastSound.PlayAttackSFX(Stat.ID, attackHandType);

        if(CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
        {
            SetCurrentState(ePawnState.Battle_AfterAttack);
        }
    }

    /// <summary>
    /// The target y is pinned to lane 0's height. With no target, the aim point is MoveDist ahead
    /// of the beast.
    /// </summary>
    private void setProjectileTargetPosition(ProjectileAttr kProjectileAttr)
    {
        if(TargetWreck == null)
        {
            kProjectileAttr.TargetPosition = transform.position;
            kProjectileAttr.TargetPosition.x += kProjectileAttr.MoveDist;
            kProjectileAttr.TargetPosition.y = GameHost.BattleLaneHandler[0].y;
            return;
        }

        kProjectileAttr.TargetPosition = TargetWreck.transform.position;
        kProjectileAttr.TargetPosition.y = GameHost.BattleLaneHandler[0].y;
    }

    private void setProjectileOwner(ProjectileAttr kProjectileAttr)
    {
        kProjectileAttr.Owner = this.gameObject;
    }

    /// <summary>
    /// Needs a non-null TargetWreck, which HitTarget ensures. Against a target in Battle_Death the
    /// damage fields are left untouched. CriRatio is -1 for a normal hit and CriRate for a critical
    /// one.
    /// </summary>
    private void setProjectileAffectValue(ProjectileAttr kProjectileAttr)
    {
        if(TargetWreck.CurrentState != ePawnState.Battle_Death)
        {
            bool isCri = UnityEngine.Random.value <= Stat.CriChance ? true : false;
            kProjectileAttr.AffectAmount = this.GetAttackPower();
            kProjectileAttr.CriRatio = isCri == false ? -1 : Stat.CriRate;
            kProjectileAttr.RewardChance = RewardChance.CreateRewardChance(Stat);
        }
    }

    void playAttackProjectile(ProjectileAttr attr, Vector3 spawnPos)
    {
        this.ProjectilePool.PopObj(spawnPos, this.ProjectilePool.ProjectileRes, attr);
    }

    /// <summary>
    /// The multiplier is 1 unless this beast's OffensePowerUp skill is on or the whole-team buff is
    /// active. Both cases use this beast's Skill.Attribute.Constant and do not stack, so Power 100
    /// with Constant 1.5 gives 150 either way.
    /// </summary>
    public float GetAttackPower()
    {
        float attackPower = Stat.Power;

        float skillConstanceVal = 1f;
        if (Skill.Attribute.SkillType == eSkillType.OffensePowerUp && Skill.IsSkillOn)
        {
            skillConstanceVal = (float)Skill.Attribute.Constant;
        }
        if (GameHost.BattleBuffInfos.IsOnOffensePowerUpWhole)
        {
            skillConstanceVal = (float)Skill.Attribute.Constant;
        }
        attackPower *= skillConstanceVal;

        return attackPower;
    }
    #endregion

    /// <summary>
    /// Holds movement until OnStepDepart and bursts within 4 units of the foot.
    /// </summary>
    virtual public void OnStepLand(float footPosX)
    {
        this.IsHoldMoving = true;
        this.BurstAroundTroopAndProb(footPosX, 4f);
        GameHost.BeastSound.PlayFootStepSFX(this.SelfData.ID);
    }

    /// <summary>
    /// Bursts 14 units around the beast with no left margin and leaves IsHoldMoving unchanged.
    /// </summary>
    public void OnStepLandForce()
    {
        this.BurstAroundTroopAndProb(this.transform.position.x, 14f, true);
    }

    /// <summary>
    /// The range is centered on footPosX with a left margin of 6, or 0 when isWithoutMargin is set;
    /// the Long role always uses width 2. The DB Fly role sets the troop-owner flag, and the
    /// prob-owner flag is its inverse.
    /// </summary>
    void BurstAroundTroopAndProb(float footPosX, float burstRangeX, bool isWithoutMargin = false)
    {
        BeastStatusDB beastStatusDB = GameHost.GameDB.BeastDic[Stat.ID];

        Margin margin = new Margin(0, 0);
        margin.left = 6f;

        if (isWithoutMargin == true)
        {
            margin.left = 0f;
        }

        if (Stat.Role == eBeastRole.Long)
        {
            burstRangeX = 2f;
        }

        RangeXInfo rangeX = RangeCreator.GetRangeX(eRangePivot.Center, footPosX, burstRangeX, margin);

        bool isTroopOwnerBeast = (beastStatusDB.Role == eBeastRole.Fly) ? true : false;
        bool probsOwnerBeast = !isTroopOwnerBeast;

        GameHost.BurstProbInRange(rangeX, isTroopOwnerBeast, true);
        GameHost.BurstTroopInRange(rangeX, probsOwnerBeast, isTroopOwnerBeast, true);
    }

    public virtual void OnWingFlap()
    {
        GameHost.BeastSound.PlayFootStepSFX(this.SelfData.ID);
    }

    public virtual void OnStepDepart()
    {
        this.IsHoldMoving = false;
    }

    /// <summary>
    /// The callback is skipped while escaping or force-idled, but it is cleared to a no-op in every
    /// case.
    /// </summary>
    public void OnFinishSkillAnimation()
    {
        if(CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
        {
            OnSkillAnimationFinish();
        }
        this.OnSkillAnimationFinish = ()=>{};
    }

    /// <summary>
    /// Returns whether the beast survives. While invincible it takes no damage, shows shield FX and
    /// returns true. Otherwise, stamina at or below zero is clamped to 0, the gauge is emptied and
    /// Escape is entered if not already active.
    /// </summary>
    public bool ReciveDamage(float damage)
    {
        bool bIsInvincibility = m_kInGameAffect.IsInvincibility();

        if (bIsInvincibility == true)
        {
            GameHost.BeastShieldAtkFXPool.PopObj(transform.position);
            return true;
        }
        else
        {
            bool bIsAlive = false;

            Stat.Stamina -= damage;
            if (Stat.Stamina > 0)
            {
                MainGauge.Value = Stat.StaminaRate;
                this.SetStaminaGauge();

                bIsAlive = true;
            }
            else
            {
                Stat.Stamina = 0f;
                MainGauge.Value = 0f;
                this.SetStaminaGauge();

                bIsAlive = false;

                if (this.CurrentState != ePawnState.Battle_Escape)
                {
                    this.SetCurrentState(ePawnState.Battle_Escape);
                }
            }

            return bIsAlive;
        }
    }

    public virtual void OnActiveSkill(Vector3 contactPos)
    {
        this.OnShootSkill(contactPos);
        this.OnShootSkill = (Vector3 pos) => {};
    }


    public void Invincibility(bool bActive)
    {
        m_kInvincibilityFXObject.SetActive(bActive);
    }

    void setShadowMarker()
    {
        ShadowMarker marker = this.GetComponentInChildren<ShadowMarker>();
        if(marker != null)
        {
            this.shadowTransform = marker.transform;
        }
    }

    public override void SetFaceDir(Vector3 _faceDir)
    {
        base.SetFaceDir(_faceDir);
        // The animator receives the facing x as HorizonVector.
        this.Animator.SetFloat("HorizonVector", _faceDir.x);
    }

    public void SetEnableAutoFaceMotion(bool autoBlinkAndMouth)
    {
        this.SetEnableAutoFaceMotion(autoBlinkAndMouth, autoBlinkAndMouth);
    }

    /// <summary>
    /// Schedules a timer that is not already pending; SetFaceBlink and SetFaceOpenMouth reschedule
    /// themselves while AutoFaceMotion stays true.
    /// </summary>
    public void SetEnableAutoFaceMotion(bool autoBlink = true, bool autoMouth = true)
    {
        AutoFaceMotion = true;
        if(autoBlink && !IsInvoking("SetFaceBlink"))
        {
            // The first blink comes after 0.5 to 3.5 seconds.
            float timeSpan = 0.5f + UnityEngine.Random.value * 3;
            this.Invoke("SetFaceBlink", timeSpan);
        }
        if(autoMouth && !IsInvoking("SetFaceOpenMouth"))
        {
            // The first mouth opening comes after 5 to 15 seconds.
            float timeSpan = 5f + UnityEngine.Random.value * 10;
            this.Invoke("SetFaceOpenMouth", timeSpan);
        }
    }

    /// <summary>
    /// Only clears the flag and zeroes face layer 2. Pending timers still fire, see the flag and
    /// stop rescheduling.
    /// </summary>
    public void SetDisableAutoFaceMotion()
    {
        AutoFaceMotion = false;

        Animator.SetLayerWeight(2, 0);
    }

    public void SetFaceBlink()
    {
        if(AutoFaceMotion == false){ return; }
        // With the animator inactive the trigger is skipped, but the timer is still rescheduled so
        // blinking resumes later.
        if(this.Animator.isActiveAndEnabled == true)
        {
            Animator.SetLayerWeight(2, 1);
            Animator.SetTrigger("Blink");
        }

        float timeSpan = 0.5f + UnityEngine.Random.value * 3;
        this.Invoke("SetFaceBlink", timeSpan);
    }

    public void SetFaceOpenMouth()
    {
        if(AutoFaceMotion == false){ return; }
        if(this.Animator.isActiveAndEnabled == true)
        {
            Animator.SetLayerWeight(2, 1);
            Animator.SetTrigger("OpenMouth");
        }

        float timeSpan = 5f + UnityEngine.Random.value * 10;
        this.Invoke("SetFaceOpenMouth", timeSpan);
    }

    #endregion
}
