/// <summary>
/// What follows a beast's skill.
/// </summary>
public enum eAfterSkillType
{
    None,
    RushAttack,
}

/// <summary>
/// Base of the beast's battle states.
/// </summary>
public abstract class BeastStateBattle : PawnState
{
    /// <summary>
    /// Set once by the constructor, so each state instance acts only on the beast it was built for.
    /// </summary>
    protected readonly Beast beast;

    protected BeastStateBattle(Beast beast)
    {
        this.beast = beast;
    }
}

/// <summary>
/// Spawn, Idle, AfterAttack and ForceIdle override nothing, so Pawn entering, updating or leaving
/// them does nothing beyond changing the current state's name.
/// </summary>
public class BeastStateBattle_Spawn : BeastStateBattle
{
    public BeastStateBattle_Spawn(Beast beast) : base(beast) { }
}

public class BeastStateBattle_Idle : BeastStateBattle
{
    public BeastStateBattle_Idle(Beast beast) : base(beast) { }
}

/// <summary>
/// Sets the walk up on entry and walks every frame.
/// </summary>
public class BeastStateBattle_Move : BeastStateBattle
{
    public BeastStateBattle_Move(Beast beast) : base(beast) { }

    /// <summary>
    /// Pawn calls Enter once when switching into this state, before its first Update, so the walk
    /// is set up before Move runs each frame.
    /// </summary>
    public override void Enter() { beast.SetEnterMoveState(); }

    public override void Update() { beast.Move(); }
}

public class BeastStateBattle_Skill : BeastStateBattle
{
    public BeastStateBattle_Skill(Beast beast) : base(beast) { }

    public override void Enter() { beast.SetAnimatorBySkill(); }
}

public class BeastStateBattle_Attack : BeastStateBattle
{
    public BeastStateBattle_Attack(Beast beast) : base(beast) { }

    /// <summary>
    /// Attack fires once on entry only. Setting Battle_Attack again while already in it still exits
    /// and re-enters through SetCurrentState, so the beast attacks again.
    /// </summary>
    public override void Enter() { beast.Attack(); }
}

public class BeastStateBattle_AfterAttack : BeastStateBattle
{
    public BeastStateBattle_AfterAttack(Beast beast) : base(beast) { }
}

public class BeastStateBattle_AfterSkill : BeastStateBattle
{
    /// <summary>
    /// Fixed when the state is built; the state itself never reads it.
    /// </summary>
    public eAfterSkillType AfterSkillType { get; private set; }

    public BeastStateBattle_AfterSkill(Beast beast, eAfterSkillType afterSkillType) : base(beast)
    {
        AfterSkillType = afterSkillType;
    }
}

public class BeastStateBattle_ForceIdle : BeastStateBattle
{
    public BeastStateBattle_ForceIdle(Beast beast) : base(beast) { }
}

/// <summary>
/// Walks off the field on entry.
/// </summary>
public class BeastStateBattle_Escape : BeastStateBattle
{
    public BeastStateBattle_Escape(Beast beast) : base(beast) { }

    public override void Enter() { beast.SetAnimatorByEscapeStart(); }
}
