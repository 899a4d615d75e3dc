/*
 * Gives a beast a breath attack on its second attack hand instead of a pooled beast projectile.
 * Initialize takes one ProjectilePlayer from MechaKaijuBreathProjectilePool, and each breath
 * reinitializes and replays it at the contact point with the same ProjectileAttr. OnDestroy pushes
 * it back before the base cleanup. Damage per hit is attack power divided by the attribute's
 * AffectCount.
 */
using UnityEngine;

public class BeastMechaKaiju : Beast
{
    private ProjectilePlayer    m_kMechaKaijuBreathProjectile;
    private ProjectileRes       m_kProjectileRes;
    private ProjectileAttr      m_kProjectileAttr;

    public BeastMechaKaiju ()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        InitializeBreathProjectile();
    }

    private void InitializeBreathProjectile()
    {
        eProjectileType eType = eProjectileType.Beast_MechaKaijuBreath;

        m_kMechaKaijuBreathProjectile = GameHost.MechaKaijuBreathProjectilePool.PopObj(Vector3.zero);

        m_kProjectileRes = GameHost.ProjectileResFactory[eType];
        m_kProjectileAttr = GameHost.GameDB.GetProjectileAttr(eType, this);
        // Replaced with a no-op, so nothing happens when the breath player finishes; the player
        // goes back to the pool only in OnDestroy.
        m_kProjectileAttr.OnProjectilePlayerDeath = (ProjectilePlayer player) => { };
    }

    /// <summary>
    /// OnAttackA keeps the base HitTarget path.
    /// </summary>
    public override void OnAttackB(Vector3 contactPos)
    {
        BreathHitToTarget(contactPos);
    }

    void BreathHitToTarget(Vector2 vecContactPos)
    {
        if(TargetWreck == null)
        {
            if(CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
            {
                SetCurrentState(ePawnState.Battle_AfterAttack);
            }

            return;
        }

        SetProjectileTargetPosition(m_kProjectileAttr);
        SetProjectileAffectValue(m_kProjectileAttr);

        ShootBreathProjectile(vecContactPos);
        GameHost.BeastSound.PlayAttackSFX(Stat.ID, eAttackHand.OnAttackB);

        if (CurrentState != ePawnState.Battle_Escape && CurrentState != ePawnState.Battle_ForceIdle)
        {
            SetCurrentState(ePawnState.Battle_AfterAttack);
        }
    }

    void SetProjectileTargetPosition(ProjectileAttr kProjectileAttr)
    {
        // There is no null branch here; BreathHitToTarget returns early when TargetWreck is null.
        kProjectileAttr.TargetPosition = TargetWreck.transform.position;
        kProjectileAttr.TargetPosition.y = GameHost.BattleLaneHandler[0].y;
    }

    void SetProjectileAffectValue(ProjectileAttr kProjectileAttr)
    {
        if (TargetWreck.CurrentState != ePawnState.Battle_Death)
        {
            bool isCri = (UnityEngine.Random.value <= Stat.CriChance) ? true : false;

            // Power 120 with AffectCount 4 gives 30 per hit.
            kProjectileAttr.AffectAmount = GetAttackPower() / kProjectileAttr.AffectCount;
            kProjectileAttr.CriRatio = isCri == false ? -1 : Stat.CriRate;
            kProjectileAttr.RewardChance = RewardChance.CreateRewardChance(Stat);
        }
    }

    void ShootBreathProjectile(Vector3 vecContactPos)
    {
        m_kMechaKaijuBreathProjectile.transform.position = vecContactPos;
        m_kMechaKaijuBreathProjectile.Initialize(m_kProjectileRes, m_kProjectileAttr, null);
        m_kMechaKaijuBreathProjectile.Play();
    }

    public override void OnDestroy()
    {
        // The player is returned before base.OnDestroy destroys the regular projectile pool.
        GameHost.MechaKaijuBreathProjectilePool.PushObj(m_kMechaKaijuBreathProjectile);
        m_kMechaKaijuBreathProjectile = null;
        m_kProjectileRes = null;
        m_kProjectileAttr = null;

        base.OnDestroy();
    }
}
