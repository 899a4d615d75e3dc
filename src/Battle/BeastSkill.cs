using System.Collections.Generic;

public enum eSkillType
{
    AttackSpeedUp,
    AttackSpeedUpWhole,
    OffensePowerUp,
}

/// <summary>
/// A beast's skill row: its kind and the constant it works with (speed or power factor).
/// </summary>
public class BeastSkillAttr
{
    public int BeastID;
    public eSkillType SkillType;
    public double Constant;
}

/// <summary>
/// A beast's skill in battle: whether it is on, the spots where it is tried and its projectile.
/// </summary>
public class BeastSkill
{
    public BeastSkill(BeastSkillAttr attr, List<SkillTrySpotInfo> trySpots)
    {
        Attribute = attr;
        TrySpots = trySpots;
    }

    public BeastSkillAttr Attribute { get; private set; }
    public bool IsSkillOn { get; set; }
    public ProjectileAttr ProjectileAttr { get; set; }
    public List<SkillTrySpotInfo> TrySpots { get; set; }
}

/// <summary>
/// The rest after an attack, shortened by an attack speed-up skill: the wait is the beast's own
/// rest divided by the applied skill's constant, until reset.
/// </summary>
public class AttackSpeedUpEntity
{
    private readonly float m_fAfterAttack;
    private readonly float m_fConstant;

    public AttackSpeedUpEntity(float afterAttack, BeastSkillAttr attr)
    {
        m_fAfterAttack = afterAttack;
        m_fConstant = (float)attr.Constant;
        WaitTime = afterAttack;
    }

    public float WaitTime { get; private set; }

    public void ApplyValue(AttackSpeedUpEntity entity)
    {
        WaitTime = m_fAfterAttack / entity.m_fConstant;
    }

    public void ResetValue()
    {
        WaitTime = m_fAfterAttack;
    }
}

/// <summary>
/// A point along the stage where a beast tries its skill.
/// </summary>
public class SkillTrySpotInfo
{
    public float PosX;
}

/// <summary>
/// Makes a stage's fresh skill try spots, every SPOT_GAP units ahead of the start.
/// </summary>
public class SkillTrySpotGenerator
{
    public const int SPOT_COUNT = 3;
    public const float SPOT_GAP = 20f;

    public List<SkillTrySpotInfo> SkillTrySpotInfos
    {
        get
        {
            List<SkillTrySpotInfo> spots = new List<SkillTrySpotInfo>();
            for (int i = 1; i <= SPOT_COUNT; i++)
            {
                spots.Add(new SkillTrySpotInfo { PosX = i * SPOT_GAP });
            }
            return spots;
        }
    }
}
