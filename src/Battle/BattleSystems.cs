using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Body and gauge sizes of battle beasts. The gauge is a child of the body, so its scale undoes
/// the body's and it is drawn GAUGE_DEFAULT_SCALE big on every beast.
/// </summary>
public class BattleBeastScaler
{
    public readonly float GAUGE_DEFAULT_SCALE = 0.8f;
    public readonly float TANK_DEFAULT_SCALE = 1.2f;

    /// <summary>
    /// The table's scale of the beast; a beast missing from the table is sized by its role.
    /// </summary>
    public Vector3 FindBeastScale(int beastID, eBeastRole role)
    {
        BeastStatusDB db;
        if (GameHost.GameDB.BeastDic.TryGetValue(beastID, out db))
        {
            return Vector3.one * db.Scale;
        }
        return Vector3.one * (role == eBeastRole.Tank ? TANK_DEFAULT_SCALE : 1f);
    }

    public Vector3 FindBeastGaugeScale(int beastID, eBeastRole role)
    {
        return Vector3.one * (GAUGE_DEFAULT_SCALE / FindBeastScale(beastID, role).x);
    }
}

/// <summary>
/// Creates the battle beasts and finds the beasts on the field.
/// </summary>
public class BattleBeastGenerator
{
    public BeastFinder Finder { get; private set; } = new BeastFinder();

    /// <summary>
    /// A copy of the beast's battle prefab under the battle scene, set up from the beast table with
    /// full stamina and spawning on the lane.
    /// </summary>
    public Beast Generate(int beastID, int lane)
    {
        GameObject beastObject = Object.Instantiate(App.Instance.BeastElements.GetBattlePrefab(beastID), GameHost.Bind.Battle.transform);
        beastObject.SetActive(true);

        Beast beast = beastObject.GetComponent<Beast>();
        BeastData data = new BeastData { ID = beastID, Role = GameHost.GameDB.BeastDic[beastID].Role, Stamina = GameHost.GameDB.GetBeastMaxStamina(beastID) };
        beast.InitializeWholeInfo(data, new BeastStatus(data), ePawnState.Battle_Spawn);
        beast.SetPositionByLane(GameHost.BattleLaneHandler[lane]);
        beast.SetPlayStatusByLane(new LaneInfo { LaneNumber = lane });
        return beast;
    }

    public class BeastFinder
    {
        /// <summary>
        /// Set-up beasts that still have stamina.
        /// </summary>
        public List<Beast> FindAliveBeasts()
        {
            List<Beast> alive = new List<Beast>();
            foreach (Beast beast in Object.FindObjectsOfType<Beast>())
            {
                if (beast.Stat != null && beast.Stat.Stamina > 0)
                {
                    alive.Add(beast);
                }
            }
            return alive;
        }
    }
}

/// <summary>
/// Positions of the battle lanes: lane 0 on the ground line, each next lane LANE_GAP lower.
/// </summary>
public class BattleLaneHandler
{
    public const int LANE_COUNT = 5;
    public const float LANE_GAP = 1.5f;

    public Vector3 this[int laneIndex]
    {
        get { return new Vector3(0f, -LANE_GAP * Mathf.Clamp(laneIndex, 0, LANE_COUNT - 1), 0f); }
    }
}

/// <summary>
/// Beast sounds, played by key through GameHost.PlaySFX.
/// </summary>
public class BeastSound
{
    public void PlayAttackSFX(int beastID, eAttackHand hand)
    {
        GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Beast_" + beastID + "_" + hand);
    }

    public void PlayFootStepSFX(int beastID)
    {
        GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Beast_" + beastID + "_FootStep");
    }
}

/// <summary>
/// Buffs that act on the whole team.
/// </summary>
public class BattleBuffInfos
{
    public bool IsOnOffensePowerUpWhole { get; set; }
}

/// <summary>
/// Reuses copies of an effect: a pop shows a hidden copy (or a new one) at the position for
/// showTime seconds.
/// </summary>
public class FXPool
{
    private readonly FXDeactiveSelf m_kPrefab;
    private readonly Transform m_kParent;
    private readonly float m_fShowTime;
    private readonly List<FXDeactiveSelf> m_kObjects = new List<FXDeactiveSelf>();

    public FXPool(FXDeactiveSelf prefab, Transform parent, float showTime)
    {
        m_kPrefab = prefab;
        m_kParent = parent;
        m_fShowTime = showTime;
    }

    public GameObject PopObj(Vector3 position)
    {
        m_kObjects.RemoveAll((FXDeactiveSelf fx) => fx == null);
        FXDeactiveSelf shown = m_kObjects.Find((FXDeactiveSelf fx) => fx.gameObject.activeSelf == false);
        if (shown == null)
        {
            shown = Object.Instantiate(m_kPrefab.gameObject).GetComponent<FXDeactiveSelf>();
            shown.transform.SetParent(m_kParent);
            shown.LifeTime = m_fShowTime;
            m_kObjects.Add(shown);
        }
        shown.transform.position = position;
        shown.gameObject.SetActive(true);
        return shown.gameObject;
    }
}
