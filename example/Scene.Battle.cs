using UnityEngine;

public static partial class Scene
{
    /// <summary>The mecha beast of the beast table.</summary>
    public const int MechaBeastID = 1000500;

    /// <summary>
    /// The battle scene (day colour, projectile parent) and the battle effect prefabs. Prefabs are
    /// kept inactive, as assets are.
    /// </summary>
    static void BuildBattle(App app, Transform root)
    {
        GameObject battleObject = Child(root, "Battle");
        SubScene_Battle battle = battleObject.AddComponent<SubScene_Battle>();
        battle.TimeColorChanger = Child(battleObject.transform, "TimeColorChanger").AddComponent<TimeColorChanger>();
        battle.BeastsProjectilePool = Child(battleObject.transform, "BeastsProjectilePool").transform;
        app.Battle = battle;

        FXElements fxElements = ScriptableObject.CreateInstance<FXElements>();
        GameObject ring = Child(root, "BeastSkillAttackSpeedUpCircleFX");
        ring.SetActive(false);
        ring.AddComponent<FXCircleMarker>();
        fxElements.BeastSkillAttackSpeedUpCircleFX = ring.AddComponent<FXDestroySelf>();
        GameObject shield = Child(root, "SupportFireShieldFX");
        shield.SetActive(false);
        fxElements.SupportFireShieldFX = shield.AddComponent<FXDeactiveSelf>();
        app.FXElements = fxElements;
    }
}
