using UnityEngine;

/// <summary>
/// Effect prefabs of the battle.
/// </summary>
public class FXElements : ScriptableObject
{
    public FXDestroySelf BeastSkillAttackSpeedUpCircleFX;
    public FXDeactiveSelf SupportFireShieldFX;
}
