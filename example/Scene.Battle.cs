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

    /// <summary>
    /// A battle beast as its prefab holds it: a body sprite with the animator, the stamina gauge
    /// with its fill, and the shadow. Not yet set up (InitializeWholeInfo does that).
    /// </summary>
    public static Beast BuildBattleBeast(int beastID)
    {
        GameObject beastObject = new GameObject("Beast_" + beastID);
        GameObject body = Child(beastObject.transform, "Body");
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Animator>();

        GameObject gauge = Child(beastObject.transform, "Gauge");
        gauge.transform.localPosition = new Vector3(0f, 4f, 0f);
        gauge.AddComponent<PawnGauge>().Fill = Child(gauge.transform, "Fill").AddComponent<SpriteRenderer>();

        Child(beastObject.transform, "Shadow").AddComponent<ShadowMarker>();

        if (beastID == MechaBeastID)
        {
            return beastObject.AddComponent<BeastMechaKaiju>();
        }
        return beastObject.AddComponent<Beast>();
    }
}
