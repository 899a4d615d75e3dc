using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The battle tables, read from the beast table text: "beast" rows (numbers and skill of each
/// beast) and "projectile" rows (speed, reach and hit count of each projectile type).
/// </summary>
public class GameDB
{
    public const float GAME_SPEED_BUFF = 2f;

    private readonly Dictionary<int, BeastSkillAttr> m_kSkillDic = new Dictionary<int, BeastSkillAttr>();
    private readonly Dictionary<eProjectileType, ProjectileAttr> m_kProjectileDic = new Dictionary<eProjectileType, ProjectileAttr>();

    public Dictionary<int, BeastStatusDB> BeastDic { get; private set; }
    public Dictionary<eProjectileType, float> ProjectileSpeeds { get; private set; }

    #region Load

    public static GameDB Load(string resourceName)
    {
        TextAsset table = Resources.Load<TextAsset>(resourceName);
        if (table == null)
        {
            throw new InvalidOperationException("Missing table " + resourceName);
        }
        return new GameDB(table.text);
    }

    public GameDB(string table)
    {
        BeastDic = new Dictionary<int, BeastStatusDB>();
        ProjectileSpeeds = new Dictionary<eProjectileType, float>();

        foreach (string rawLine in table.Split('\n'))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line[0] == '#') { continue; }

            string[] cells = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            switch (cells[0])
            {
                case "beast": addBeast(cells); break;
                case "projectile": addProjectile(cells); break;
                default: throw new FormatException("Unknown table row: " + line);
            }
        }
    }

    // beast id role power criChance criRate afterAttack moveSpeed stamina staminaPerLv recovery scale reward projectile skill constant
    void addBeast(string[] cells)
    {
        BeastStatusDB db = new BeastStatusDB
        {
            ID = int.Parse(cells[1], CultureInfo.InvariantCulture),
            Role = (eBeastRole)Enum.Parse(typeof(eBeastRole), cells[2]),
            Power = number(cells[3]),
            CriChance = number(cells[4]),
            CriRate = number(cells[5]),
            AfterAttack = number(cells[6]),
            MoveSpeed = number(cells[7]),
            Stamina = number(cells[8]),
            StaminaPerLv = number(cells[9]),
            BattleRecovery = number(cells[10]),
            Scale = number(cells[11]),
            RewardChance = number(cells[12]),
            ProjectileType = (eProjectileType)Enum.Parse(typeof(eProjectileType), cells[13]),
        };
        BeastDic.Add(db.ID, db);

        m_kSkillDic.Add(db.ID, new BeastSkillAttr
        {
            BeastID = db.ID,
            SkillType = (eSkillType)Enum.Parse(typeof(eSkillType), cells[14]),
            Constant = double.Parse(cells[15], CultureInfo.InvariantCulture),
        });
    }

    // projectile type speed moveDist affectCount
    void addProjectile(string[] cells)
    {
        eProjectileType type = (eProjectileType)Enum.Parse(typeof(eProjectileType), cells[1]);
        ProjectileSpeeds.Add(type, number(cells[2]));
        m_kProjectileDic.Add(type, new ProjectileAttr
        {
            Type = type,
            MoveDist = number(cells[3]),
            AffectCount = int.Parse(cells[4], CultureInfo.InvariantCulture),
        });
    }

    static float number(string cell)
    {
        return float.Parse(cell, CultureInfo.InvariantCulture);
    }

    #endregion Load

    #region Query

    public BeastSkillAttr GetSkillAttrByBeastID(int beastID)
    {
        return m_kSkillDic[beastID];
    }

    public float GetBeastBattleRecovery(int beastID)
    {
        return BeastDic[beastID].BattleRecovery;
    }

    public float GetBeastMaxStamina(int beastID)
    {
        return BeastDic[beastID].Stamina;
    }

    /// <summary>
    /// A fresh copy of the beast's projectile row, for the caller to fill in.
    /// </summary>
    public ProjectileAttr GetProjectileAttrByBeastID(int beastID)
    {
        return m_kProjectileDic[BeastDic[beastID].ProjectileType].Clone();
    }

    /// <summary>
    /// A fresh copy of the projectile row, owned by the beast.
    /// </summary>
    public ProjectileAttr GetProjectileAttr(eProjectileType type, Beast owner)
    {
        ProjectileAttr attr = m_kProjectileDic[type].Clone();
        attr.Owner = owner.gameObject;
        return attr;
    }

    /// <summary>
    /// The game speed buff runs the whole game GAME_SPEED_BUFF times as fast; off is normal speed.
    /// </summary>
    public void SetGameSpeedBuff(bool isOn)
    {
        Time.timeScale = isOn ? GAME_SPEED_BUFF : 1f;
    }

    #endregion Query
}
