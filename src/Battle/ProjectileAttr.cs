using System;
using System.Collections.Generic;
using UnityEngine;

public enum eProjectileType
{
    Beast_Normal,
    Beast_MechaKaijuBreath,
}

/// <summary>
/// One shot: where it goes, who fired it and what it does on hitting. By default a projectile
/// that has arrived goes back to its pool.
/// </summary>
public class ProjectileAttr
{
    public eProjectileType Type;
    public Vector3 TargetPosition;
    public float MoveDist;
    public GameObject Owner;
    public float AffectAmount;
    public int AffectCount = 1;
    public float CriRatio = -1f;
    public RewardChance RewardChance;
    public Action<ProjectilePlayer> OnProjectilePlayerDeath = (ProjectilePlayer player) =>
    {
        if (player.Pool != null)
        {
            player.Pool.PushObj(player);
        }
    };

    public ProjectileAttr Clone()
    {
        return (ProjectileAttr)MemberwiseClone();
    }
}

/// <summary>
/// What a projectile type looks like and how fast it flies.
/// </summary>
public class ProjectileRes
{
    public eProjectileType Type;
    public float Speed;
}

/// <summary>
/// One ProjectileRes per projectile type of the table.
/// </summary>
public class ProjectileResFactory
{
    private readonly Dictionary<eProjectileType, ProjectileRes> m_kResDic = new Dictionary<eProjectileType, ProjectileRes>();

    public ProjectileResFactory(GameDB gameDB)
    {
        foreach (KeyValuePair<eProjectileType, float> pair in gameDB.ProjectileSpeeds)
        {
            m_kResDic.Add(pair.Key, new ProjectileRes { Type = pair.Key, Speed = pair.Value });
        }
    }

    public ProjectileRes this[eProjectileType type] { get { return m_kResDic[type]; } }
}

/// <summary>
/// Chance that a hit by this beast drops a reward.
/// </summary>
public class RewardChance
{
    public int BeastID;
    public float Chance;

    public static RewardChance CreateRewardChance(BeastStatus stat)
    {
        return new RewardChance { BeastID = stat.ID, Chance = GameHost.GameDB.BeastDic[stat.ID].RewardChance };
    }
}
