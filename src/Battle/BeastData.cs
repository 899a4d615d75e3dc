/// <summary>
/// A beast's kept data: its ID, role and current stamina.
/// </summary>
public class BeastData
{
    public int ID;
    public float Stamina;
    public eBeastRole Role;
}

/// <summary>
/// A beast's battle numbers, taken from the beast table for its data's ID. Stamina is the data's
/// own stamina, so what battle does to it is what the gauge (drawn from the data) shows.
/// </summary>
public class BeastStatus
{
    private readonly BeastData m_kData;
    private readonly BeastStatusDB m_kDB;

    public BeastStatus(BeastData data)
    {
        m_kData = data;
        m_kDB = GameHost.GameDB.BeastDic[data.ID];

        ID = data.ID;
        Role = data.Role;
        Power = m_kDB.Power;
        CriChance = m_kDB.CriChance;
        CriRate = m_kDB.CriRate;
        AfterAttack = m_kDB.AfterAttack;
        MaxStamina = GameHost.GameDB.GetBeastMaxStamina(data.ID);
        SetMoveSpeedCondition();
    }

    #region Properties

    public int ID { get; private set; }
    public eBeastRole Role { get; private set; }
    public float Power { get; set; }
    public float CriChance { get; set; }
    public float CriRate { get; set; }

    /// <summary>
    /// Seconds of rest after each attack.
    /// </summary>
    public float AfterAttack { get; set; }
    public float MoveSpeed { get; private set; }
    public float MaxStamina { get; private set; }

    public float Stamina
    {
        get { return m_kData.Stamina; }
        set { m_kData.Stamina = value; }
    }

    public float StaminaRate { get { return Stamina / MaxStamina; } }

    #endregion Properties

    /// <summary>
    /// Back to the table's walking speed.
    /// </summary>
    public void SetMoveSpeedCondition()
    {
        MoveSpeed = m_kDB.MoveSpeed;
    }
}

/// <summary>
/// What a beast holds for one battle stage.
/// </summary>
public class BeastPlayStatus
{
    public readonly float SKILL_SCALE_UP_RATIO = 0.2f;

    public int CurStageLaneIndex;
    public float AttackRange;
    public bool IsStandBy;
}

/// <summary>
/// One row of the beast table.
/// </summary>
public class BeastStatusDB
{
    public int ID;
    public eBeastRole Role;
    public float Power;
    public float CriChance;
    public float CriRate;
    public float AfterAttack;
    public float MoveSpeed;
    public float Stamina;
    public float StaminaPerLv;
    public float BattleRecovery;
    public float Scale;
    public float RewardChance;
    public eProjectileType ProjectileType;
}
