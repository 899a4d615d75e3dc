/*
 * Checks battle beasts end to end. Each test gets a fresh app, builds beasts with GameHost's
 * generator, calls state setters, animation-event handlers and skill methods directly, and
 * advances time with Engine.Step or the base class's Run helpers. Pools, burst ranges, played
 * sounds and buff flags live on GameHost and are shared by every beast in a test, so assertions
 * read the last entry of its lists. Positions, stamina and ranges are checked as traced numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Battle beasts made by the game's generator from the scene's prefabs; animation events called as the animator would.</summary>
public class BattleTests : TestBase
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from its own app and
    /// GameHost.
    /// </summary>
    public BattleTests()
    {
        // App's Awake makes GameHost; the boot (its Start) is not needed here.
        NewApp();
    }

    /// <summary>
    /// Generates in lane 0, then forces the state, because a freshly generated beast is in
    /// Battle_Spawn. The x shift is added to the lane position.
    /// </summary>
    static Beast Spawn(int id, ePawnState state = ePawnState.Battle_Idle, float x = 0f)
    {
        Beast beast = GameHost.BattleBeastGenerator.Generate(id, 0);
        beast.transform.position += Vector3.right * x;
        beast.SetCurrentState(state);
        return beast;
    }

    /// <summary>
    /// The wreck stands at a height of 5, off lane 0's height, so a shot can show that it aims at
    /// the wreck's x on the lane's height.
    /// </summary>
    static Wreck Target(float x)
    {
        var wreck = new GameObject("Wreck").AddComponent<Wreck>();
        wreck.transform.position = new Vector3(x, 5f, 0f);
        return wreck;
    }

    static ProjectilePlayer[] Shots(Component pool) => pool.GetComponentsInChildren<ProjectilePlayer>();

    static int Rings(Beast beast) => beast.GetComponentsInChildren<FXCircleMarker>().Length;

    /// <summary>
    /// Lane 3 generation parents the beast under the battle root, puts it on that lane's point and
    /// takes its scale from the table. The gauge's local scale of 0.8 / 1.2 ≈ 0.667 cancels the
    /// body's 1.2, leaving it 0.8 in the world. At full stamina the gauge is faded.
    /// </summary>
    [Fact]
    public void SetUpSizesBodyAndGaugeAndShowsFullStaminaFaded()
    {
        Beast tank = GameHost.BattleBeastGenerator.Generate(1000020, 3); // table scale 1.2
        Assert.Same(GameHost.Bind.Battle.transform, tank.transform.parent);
        // Vectors are compared with == inside Assert.True, so the engine's Vector3 equality
        // decides and not xUnit's comparer.
        Assert.True(tank.transform.position == GameHost.BattleLaneHandler[3]);
        Assert.Equal(3, tank.PlayStat.CurStageLaneIndex);
        Assert.Equal(ePawnState.Battle_Spawn, tank.CurrentState);
        Assert.True(tank.transform.localScale == Vector3.one * 1.2f);
        PawnGauge gauge = tank.MainGauge;
        Assert.Equal(0.8f / 1.2f, gauge.transform.localScale.x, 4);
        Assert.Equal(4f - 0.04f, gauge.transform.localPosition.y, 4);
        Assert.Equal(Color.yellow, gauge.GaugeColor);
        Assert.True(tank.IsFullStamina);
        Assert.Equal(PawnGauge.DEACTIVE_ALPHA, gauge.Alpha);
        Assert.Equal(1f, tank.Animator.GetFloat("HorizonVector"));
        Assert.NotNull(tank.GetComponent<PawnOutline>().Outline);
    }

    /// <summary>
    /// Lane 2 sits at a height of −3. A ground beast stands on it, while a flyer is lifted 6 to a
    /// height of 3 and its shadow stays on the lane.
    /// </summary>
    [Fact]
    public void LanePlacementRaisesFlyerOverItsShadowAndRangeFollowsRoleAndLane()
    {
        Beast flyer = GameHost.BattleBeastGenerator.Generate(1000351, 2);
        Transform shadow = flyer.GetComponentInChildren<ShadowMarker>().transform;
        Assert.Equal(3f, flyer.transform.position.y, 4);
        Assert.Equal(-3f, shadow.position.y, 4);
        Beast close = GameHost.BattleBeastGenerator.Generate(1000010, 2);
        Assert.Equal(-3f, close.transform.position.y, 4);

        // Role range within 15%, plus 0.6 a lane; reach is measured from the position.
        Assert.InRange(close.PlayStat.AttackRange, 2.125f + 1.2f, 2.875f + 1.2f);
        // Role range 2.5 ± 15% gives 2.125 to 2.875, and lane 2 adds 1.2. From x −10 the reach is
        // −10 plus the range. In lane 0 the flyer gets no lane bonus: 16 ± 15% gives 13.6 to 18.4.
        close.transform.position += new Vector3(-10f, 0f, 0f);
        Assert.Equal(-10f + close.PlayStat.AttackRange, close.AttackRangeWithPos, 4);
        flyer.SetPlayStatusByLane(new LaneInfo { LaneNumber = 0 });
        Assert.InRange(flyer.PlayStat.AttackRange, 13.6f, 18.4f);
    }

    /// <summary>
    /// At speed 4, each 0.2 s step moves 0.8: −1 → −0.2 → 0.6. Only the step that crosses x 0
    /// broadcasts a camera score, 8 ahead of the beast at 8.6.
    /// </summary>
    [Fact]
    public void MoveAdvancesSaysCameraScoresPastZeroAndStepsBurstTheirRange()
    {
        Beast beast = Spawn(1000010, ePawnState.Battle_Move, -1f); // Close, speed 4
        var scores = new List<ScorePeriod>();
        beast.OnBehaviorScoreBroadcaster.Listen(scores.Add);
        Assert.True(beast.Animator.GetBool("IsMove"));
        Engine.Step(0.2f);
        Assert.Equal(-0.2f, beast.transform.position.x, 3);
        Assert.Empty(scores);
        Engine.Step(0.2f);
        ScorePeriod score = Assert.Single(scores);
        Assert.Equal(0.6f + 8f, score.Position.x, 3);
        Assert.Equal(GameHost.BehaviorScore.CameraMoveScorePeriods[eBehaviorState.Near].Score, score.Score);

        // A landed foot holds the beast and stomps 4 wide with a 6 left margin.
        beast.OnStepLand(10f);
        // After OnStepLand(10) the beast holds at 0.6. Its troop burst is 10 ± 2, so 8 to 12,
        // widened 6 on the left to 2 to 12.
        Engine.Step(0.2f);
        Assert.Equal(0.6f, beast.transform.position.x, 3);
        Assert.Equal(new RangeXInfo { Min = 2f, Max = 12f }, GameHost.BurstTroopRanges.Last());
        Assert.Contains("Battle_Beast_1000010_FootStep", GameHost.PlayedSFX);
        // Departing resumes movement: 0.6 + 0.8 = 1.4. A forced landing then bursts the prob range
        // 7 to each side of that x.
        beast.OnStepDepart();
        Engine.Step(0.2f);
        Assert.Equal(1.4f, beast.transform.position.x, 3);
        beast.OnStepLandForce();
        Assert.Equal(new RangeXInfo { Min = 1.4f - 7f, Max = 1.4f + 7f }, GameHost.BurstProbRanges.Last());

        // A long-range beast always stomps 2 wide.
        Spawn(1000500).OnStepLand(10f);
        // Width 2 gives 10 ± 1, so 9 to 11, and with 6 more on the left, 3 to 11.
        Assert.Equal(new RangeXInfo { Min = 3f, Max = 11f }, GameHost.BurstTroopRanges.Last());
    }

    /// <summary>
    /// The A and B events fire a shot only when a target wreck is set. They switch the beast to
    /// Battle_AfterAttack, except from Battle_Escape or Battle_ForceIdle.
    /// </summary>
    [Fact]
    public void AttackAlternatesAndItsShotCarriesPowerCriticalAndTarget()
    {
        Beast beast = Spawn(1000020, ePawnState.Battle_Attack); // power 40, critical x1.5, speed-up skill x3
        beast.Attack();
        beast.Skill.IsSkillOn = true;
        beast.Attack();
        Assert.Equal(new[] { "Attack_1", "Attack_2", "Attack_1" }, beast.Animator.Triggers);
        Assert.Equal(2f, beast.Animator.speed);

        beast.OnAttackA(Vector3.zero);
        Assert.Equal(ePawnState.Battle_AfterAttack, beast.CurrentState);
        Assert.Empty(Shots(beast.ProjectilePool));
        beast.SetCurrentState(ePawnState.Battle_Escape);
        beast.OnAttackB(Vector3.zero);
        Assert.Equal(ePawnState.Battle_Escape, beast.CurrentState);

        Wreck wreck = Target(30f);
        beast.TargetWreck = wreck;
        // A critical chance of 1 makes the shot carry the ratio 1.5; a chance of 0 gives −1.
        beast.Stat.CriChance = 1f;
        beast.SetCurrentState(ePawnState.Battle_Idle);
        beast.OnAttackA(new Vector3(1f, 2f, 0f));
        ProjectilePlayer shot = Assert.Single(Shots(beast.ProjectilePool));
        Assert.Equal(40f, shot.Attr.AffectAmount);
        Assert.Equal(1.5f, shot.Attr.CriRatio);
        Assert.True(shot.Attr.TargetPosition == new Vector3(30f, 0f, 0f)); // lane 0's height
        Assert.Same(beast.gameObject, shot.Attr.Owner);
        Assert.Equal(ePawnState.Battle_AfterAttack, beast.CurrentState);
        Assert.Contains("Battle_Beast_1000020_OnAttackA", GameHost.PlayedSFX);

        // It flies to the target, then goes back to its pool.
        Engine.Step(0.5f);
        // Fired near the origin toward x 30, after half a second the shot is between x 10 and 20.
        // It is back in its pool, inactive, within 2 s more.
        Assert.InRange(shot.transform.position.x, 10f, 20f);
        Assert.True(RunUntil(() => shot.gameObject.activeSelf == false, 2f));

        // A normal hit has ratio -1; a gone target gets no power; force-idle stays.
        beast.Stat.CriChance = 0f;
        beast.SetCurrentState(ePawnState.Battle_ForceIdle);
        beast.OnAttackB(Vector3.zero);
        Assert.Equal(-1f, Assert.Single(Shots(beast.ProjectilePool)).Attr.CriRatio);
        Assert.Equal(ePawnState.Battle_ForceIdle, beast.CurrentState);
        wreck.SetCurrentState(ePawnState.Battle_Death);
        beast.OnAttackA(Vector3.zero);
        // The force-idle shot has had no time step, so the shot at the dead wreck is the second
        // entry, carrying 0 power.
        Assert.Equal(0f, Shots(beast.ProjectilePool)[1].Attr.AffectAmount);
    }

    /// <summary>
    /// The breath comes from GameHost's shared mecha pool. Power 60 split over 3 hits gives 20 a
    /// hit, and the skill's x2 gives 40. It stays active after playing and goes off one step after
    /// the mecha is destroyed.
    /// </summary>
    [Fact]
    public void MechaBreathSplitsPowerOverItsHitsAndStaysWithTheMecha()
    {
        Beast mecha = Spawn(Scene.MechaBeastID, ePawnState.Battle_Escape); // power 60, breath of 3 hits, power skill x2
        mecha.OnAttackB(Vector3.zero);
        Assert.Equal(ePawnState.Battle_Escape, mecha.CurrentState);
        mecha.SetCurrentState(ePawnState.Battle_Idle);
        mecha.TargetWreck = Target(20f);
        mecha.OnAttackB(new Vector3(2f, 1f, 0f));
        ProjectilePlayer breath = Assert.Single(Shots(GameHost.MechaKaijuBreathProjectilePool));
        Assert.Equal(20f, breath.Attr.AffectAmount);
        Assert.True(breath.IsPlaying);
        Assert.Equal(ePawnState.Battle_AfterAttack, mecha.CurrentState);
        Run(2f);
        Assert.False(breath.IsPlaying);
        Assert.True(breath.gameObject.activeSelf);

        mecha.Skill.IsSkillOn = true;
        mecha.OnAttackB(Vector3.zero);
        Assert.Equal(40f, breath.Attr.AffectAmount);

        Object.Destroy(mecha.gameObject);
        Engine.Step(0.1f);
        Assert.False(breath.gameObject.activeSelf);
    }

    /// <summary>
    /// 400 stamina less 300 leaves 100, a gauge of 0.25, shown at full alpha below the maximum.
    /// ReciveDamage returns true while the beast survives.
    /// </summary>
    [Fact]
    public void DamageAndHealMoveStaminaAndGaugeZeroEscapesOnceShieldIgnoresDamage()
    {
        Beast beast = Spawn(1000010); // 400 stamina
        Assert.True(beast.ReciveDamage(300f));
        Assert.Equal(100f, beast.SelfData.Stamina);
        Assert.Equal(0.25f, beast.MainGauge.Value);
        Assert.Equal(PawnGauge.ACTIVE_ALPHA, beast.MainGauge.Alpha);

        // Healing adds a share of the maximum, or an amount, up to the maximum.
        beast.Heal(0.25f);
        // Heal(0.25) adds 0.25 × 400 = 100, giving 200. HealByHealer adds a flat 150 to reach 350
        // and reports that amount. Heal(1) stops at 400 and fades the gauge.
        Assert.Equal(0.5f, beast.MainGauge.Value);
        float healed = 0f;
        beast.HealByHealer(150f, (amount, pos) => healed = amount);
        Assert.Equal(350f, beast.Stat.Stamina);
        Assert.Equal(150f, healed);
        beast.Heal(1f);
        Assert.Equal(400f, beast.SelfData.Stamina);
        Assert.Equal(PawnGauge.DEACTIVE_ALPHA, beast.MainGauge.Alpha);

        // With invincibility on, a hit still returns true but costs no stamina, and it spawns a
        // flash in the beast projectile pool that turns itself off within a second.
        InGameAffect.Instance.SetInvincibility(true);
        Assert.Single(beast.GetComponentsInChildren<FXDeactiveSelf>());
        Assert.True(beast.ReciveDamage(1000f));
        Assert.Equal(400f, beast.Stat.Stamina);
        FXDeactiveSelf flash = Assert.Single(GameHost.Bind.Battle.BeastsProjectilePool.GetComponentsInChildren<FXDeactiveSelf>());
        Run(1f);
        Assert.False(flash.gameObject.activeSelf);
        InGameAffect.Instance.SetInvincibility(false);
        Assert.Empty(beast.GetComponentsInChildren<FXDeactiveSelf>());

        // Unshielded, 1000 damage empties the 400, so the beast escapes playing Beast_Walk. After
        // PlayedState is cleared, a second hit plays nothing.
        Assert.False(beast.ReciveDamage(1000f));
        Assert.Equal(0f, beast.SelfData.Stamina);
        Assert.Equal(0f, beast.MainGauge.Value);
        Assert.Equal(ePawnState.Battle_Escape, beast.CurrentState);
        Assert.Equal("Beast_Walk", beast.Animator.PlayedState);
        beast.Animator.PlayedState = null;
        Assert.False(beast.ReciveDamage(10f));
        Assert.Null(beast.Animator.PlayedState);
    }

    /// <summary>
    /// The tank's rest is 1.2 and its own x3 gives 0.4; a repeat adds no second ring. The flyer's
    /// team-wide x2 divides each live beast's base rest: 0.8 / 2 = 0.4, 1.0 / 2 = 0.5, 1.2 / 2 =
    /// 0.6. The fallen beast keeps 1.5 and gets no ring.
    /// </summary>
    [Fact]
    public void AttackSpeedUpShortensRestOfOneOrAllLiveBeastsWithOneRingEach()
    {
        Beast tank = Spawn(1000020); // rest 1.2, speed-up x3
        tank.AttackSpeedUp();
        tank.AttackSpeedUp();
        Assert.Equal(0.4f, tank.AttackSpeedUpWaitTime, 4);
        Assert.Equal(1, Rings(tank));

        Beast close = Spawn(1000010); // rest 1.0, power skill: no speed-up of its own
        close.AttackSpeedUp();
        Beast fallen = Spawn(1000500);
        fallen.ReciveDamage(1000f);
        Beast flyer = Spawn(1000351); // rest 0.8, whole-team speed-up x2
        flyer.AttackSpeedUp();
        Assert.Equal(0.4f, flyer.AttackSpeedUpWaitTime, 4);
        Assert.Equal(0.5f, close.AttackSpeedUpWaitTime, 4);
        Assert.Equal(0.6f, tank.AttackSpeedUpWaitTime, 4);
        Assert.Equal(1.5f, fallen.AttackSpeedUpWaitTime, 4);
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Rings(flyer), Rings(close), Rings(tank), Rings(fallen) });
    }

    /// <summary>
    /// Power 30 × 1.5 gives 45, and so does the team offense power-up flag with the skill off. The
    /// body scales to 1.2 and back to 1, while the gauge's local scale stays.
    /// </summary>
    [Fact]
    public void PowerUpMultipliesPowerAndScalesTheBodyNotTheGauge()
    {
        Beast close = Spawn(1000010); // power 30, power skill x1.5
        Assert.Equal(30f, close.GetAttackPower());
        close.Skill.IsSkillOn = true;
        Assert.Equal(45f, close.GetAttackPower());
        close.Skill.IsSkillOn = false;
        GameHost.BattleBuffInfos.IsOnOffensePowerUpWhole = true;
        Assert.Equal(45f, close.GetAttackPower());

        Vector3 gaugeScale = close.MainGauge.transform.localScale;
        close.ScaleUpByOffensePowerUpSkill();
        Assert.True(close.transform.localScale == Vector3.one * 1.2f);
        Assert.True(close.MainGauge.transform.localScale == gaugeScale);
        close.BackOriginScaleToBeast();
        Assert.True(close.transform.localScale == Vector3.one);
    }

    /// <summary>
    /// Listening twice still fires once after a step. The change clears shots and rings, restores
    /// the 1.2 rest, sets stand-by and ends hold moving.
    /// </summary>
    [Fact]
    public void StageChangeClearsTheStageOnceAndRecoversStamina()
    {
        Beast tank = Spawn(1000020); // 600 stamina, recovery 80, 30 a level
        tank.TargetWreck = Target(40f);
        tank.OnAttackA(Vector3.zero);
        tank.AttackSpeedUp();
        tank.IsHoldMoving = true;
        int fired = 0;
        tank.OnStageChange += () => fired++;

        tank.ListenToStageChangeEvent();
        tank.ListenToStageChangeEvent();
        Engine.Step(0.1f);
        Assert.Equal(1, fired);
        Assert.Empty(Shots(tank.ProjectilePool));
        Assert.Equal(0, Rings(tank));
        Assert.Equal(1.2f, tank.AttackSpeedUpWaitTime, 4);
        Assert.True(tank.PlayStat.IsStandBy && !tank.IsHoldMoving);
        tank.AttackSpeedUp();
        Assert.Equal(1, Rings(tank));

        // 600 less 500 leaves 100. One recovery adds 80 + 210, making 390, a gauge of 0.65. A
        // second recovery stops at 600.
        tank.ReciveDamage(500f);
        tank.RecoveryStaminaByStageChange();
        Assert.Equal(100f + 80f + 210f, tank.SelfData.Stamina);
        Assert.Equal(0.65f, tank.MainGauge.Value, 4);
        tank.RecoveryStaminaByStageChange();
        Assert.Equal(600f, tank.Stat.Stamina);
    }

    /// <summary>
    /// Over 16 s in 0.1 s steps both face triggers fire and layer 2 gets weight 1. Disabling sets
    /// the weight to 0 and stops new triggers.
    /// </summary>
    [Fact]
    public void FaceBlinkAndMouthTimersRunAndStop()
    {
        Beast beast = Spawn(1000010);
        beast.SetEnableAutoFaceMotion(true);
        Run(16f, 0.1f);
        Assert.Contains("Blink", beast.Animator.Triggers);
        Assert.Contains("OpenMouth", beast.Animator.Triggers);
        Assert.Equal(1f, beast.Animator.GetLayerWeight(2));

        beast.SetDisableAutoFaceMotion();
        Assert.Equal(0f, beast.Animator.GetLayerWeight(2));
        int count = beast.Animator.Triggers.Count;
        Run(16f, 0.1f);
        Assert.Equal(count, beast.Animator.Triggers.Count);

        // Setting off on a walk blinks only; destroying stops the timers.
        beast.SetCurrentState(ePawnState.Battle_Move);
        Assert.True(beast.IsInvoking("SetFaceBlink") && !beast.IsInvoking("SetFaceOpenMouth"));
        // The pool is checked with == rather than Assert.Null, because after Destroy only the
        // engine's equality treats the object as null.
        ProjectilePool pool = beast.ProjectilePool;
        Object.Destroy(beast.gameObject);
        Run(0.2f);
        Assert.False(beast.IsInvoking());
        Assert.True(pool == null);
    }
}
