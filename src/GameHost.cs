/*
 * Holds the game's systems in static properties that stay null until Initialize runs, so
 * Initialize must run before any of them is read. Initialize copies the App's lobby and battle
 * scene objects into a GameBind and builds the lobby systems. It then builds the battle systems,
 * which load the beast table and make an effect pool and a projectile pool. The burst and sound
 * calls play nothing: each only appends its range or key to a list, in call order. PlayFX makes a
 * visible copy of an effect.
 */
using UnityEngine;

/// <summary>
/// Scene objects that the systems reach.
/// </summary>
public class GameBind
{
    public SubScene_Lobby Lobby;
    public SubScene_Battle Battle;
    public GameServiceChecker GameServiceChecker;
}

/// <summary>
/// The game systems, created once when App starts.
/// </summary>
public static class GameHost
{
    #region Lobby

    public static GameBind Bind { get; private set; }
    public static GameScreen GameScreen { get; private set; }
    public static LobbyRuler LobbyRuler { get; private set; }

    #endregion

    #region Battle

    public static GameDB GameDB { get; private set; }
    public static SkillTrySpotGenerator SkillTrySpotGenerator { get; private set; }
    public static BattleBeastScaler BattleBeastScaler { get; private set; }
    public static BehaviorScore BehaviorScore { get; private set; }
    public static BattleBeastGenerator BattleBeastGenerator { get; private set; }
    public static BattleLaneHandler BattleLaneHandler { get; private set; }
    public static BeastSound BeastSound { get; private set; }
    public static BattleBuffInfos BattleBuffInfos { get; private set; }
    public static ProjectileResFactory ProjectileResFactory { get; private set; }
    public static FXPool BeastShieldAtkFXPool { get; private set; }
    public static ProjectilePool MechaKaijuBreathProjectilePool { get; private set; }

    /// <summary>
    /// Bursts and sounds asked for, in order (the field has no props, troops or speakers here).
    /// </summary>
    public static System.Collections.Generic.List<RangeXInfo> BurstProbRanges { get; private set; }
    public static System.Collections.Generic.List<RangeXInfo> BurstTroopRanges { get; private set; }
    public static System.Collections.Generic.List<string> PlayedSFX { get; private set; }

    static void initializeBattle(App app)
    {
        GameDB = GameDB.Load("BeastTable");
        SkillTrySpotGenerator = new SkillTrySpotGenerator();
        BattleBeastScaler = new BattleBeastScaler();
        BehaviorScore = new BehaviorScore();
        BattleBeastGenerator = new BattleBeastGenerator();
        BattleLaneHandler = new BattleLaneHandler();
        BeastSound = new BeastSound();
        BattleBuffInfos = new BattleBuffInfos();
        // Built from GameDB, so the table must load before it; the breath pool below reads its
        // entry from this factory.
        ProjectileResFactory = new ProjectileResFactory(GameDB);
        BurstProbRanges = new System.Collections.Generic.List<RangeXInfo>();
        BurstTroopRanges = new System.Collections.Generic.List<RangeXInfo>();
        PlayedSFX = new System.Collections.Generic.List<string>();

        // A missing battle scene gives the pools a null parent instead of a null-reference failure
        // here.
        Transform projectileParent = app.Battle != null ? app.Battle.BeastsProjectilePool : null;
        BeastShieldAtkFXPool = new FXPool(app.FXElements.SupportFireShieldFX, projectileParent, 0.5f);
        MechaKaijuBreathProjectilePool = ProjectilePool.CreatePool("MechaKaijuBreathProjectilePool", projectileParent,
            ProjectileResFactory[eProjectileType.Beast_MechaKaijuBreath], 1, 1);
    }

    /// <summary>
    /// Only the range is recorded; the owner and beast flags are ignored.
    /// </summary>
    public static void BurstProbInRange(RangeXInfo rangeX, bool isTroopOwner, bool isByBeast)
    {
        BurstProbRanges.Add(rangeX);
    }

    public static void BurstTroopInRange(RangeXInfo rangeX, bool isProbOwner, bool isTroopOwner, bool isByBeast)
    {
        BurstTroopRanges.Add(rangeX);
    }

    /// <summary>
    /// Only the key is recorded; the priority is ignored.
    /// </summary>
    public static void PlaySFX(eSFX_Priority priority, string key)
    {
        PlayedSFX.Add(key);
    }

    /// <summary>
    /// Shows a copy of the effect at the position under the parent and returns it.
    /// </summary>
    public static GameObject PlayFX(GameObject fxPrefab, Vector3 position, Transform parent)
    {
        // The world position is set after parenting and the copy is activated, so it shows where
        // asked even if the prefab is inactive.
        GameObject fx = Object.Instantiate(fxPrefab);
        fx.transform.SetParent(parent);
        fx.transform.position = position;
        fx.SetActive(true);
        return fx;
    }

    #endregion

    public static void Initialize(App app)
    {
        // Bind.Battle can be null when the App has no battle scene.
        Bind = new GameBind();
        Bind.Lobby = app.Lobby;
        Bind.Battle = app.Battle;
        Bind.GameServiceChecker = new GameServiceChecker();

        GameScreen = new GameScreen(app.LobbyCamera);
        LobbyRuler = new LobbyRuler();

        // Runs last, once Bind and the lobby systems exist.
        initializeBattle(app);
    }
}
