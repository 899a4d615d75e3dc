/// <summary>
/// Pawn states; the beast uses the Battle_ ones, a wreck that is gone is in Battle_Death.
/// </summary>
public enum ePawnState
{
    Battle_Spawn,
    Battle_Idle,
    Battle_Move,
    Battle_Skill,
    Battle_Attack,
    Battle_AfterAttack,
    Battle_AfterSkill,
    Battle_ForceIdle,
    Battle_Escape,
    Battle_Death,
}

/// <summary>
/// One state of a pawn's state machine: entered, updated every frame while current, exited.
/// </summary>
public abstract class PawnState
{
    public virtual void Enter() { }
    public virtual void Update() { }
    public virtual void Exit() { }
}
