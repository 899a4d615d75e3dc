using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile players kept as hidden children and reused: pop shows one (growing the pool when
/// all are out), push hides it again.
/// </summary>
public class ProjectilePool : MonoBehaviour
{
    private readonly List<ProjectilePlayer> m_kPlayers = new List<ProjectilePlayer>();
    private int m_nGrowCount = 1;

    public ProjectileRes ProjectileRes { get; private set; }

    #region Create

    /// <summary>
    /// A pool of the beast's projectile type under the parent, holding initCount players at first.
    /// </summary>
    public static ProjectilePool CreatePoolByBeastID(int beastID, string name, Transform parent, int initCount, int growCount)
    {
        eProjectileType type = GameHost.GameDB.BeastDic[beastID].ProjectileType;
        return CreatePool(name + "_" + beastID, parent, GameHost.ProjectileResFactory[type], initCount, growCount);
    }

    public static ProjectilePool CreatePool(string name, Transform parent, ProjectileRes res, int initCount, int growCount)
    {
        GameObject poolObject = new GameObject(name);
        poolObject.transform.SetParent(parent);

        ProjectilePool pool = poolObject.AddComponent<ProjectilePool>();
        pool.ProjectileRes = res;
        pool.m_nGrowCount = Mathf.Max(1, growCount);
        pool.grow(initCount);
        return pool;
    }

    void grow(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject playerObject = new GameObject("Projectile");
            playerObject.transform.SetParent(transform);
            m_kPlayers.Add(playerObject.AddComponent<ProjectilePlayer>());
            playerObject.SetActive(false);
        }
    }

    #endregion Create

    #region Pop and Push

    /// <summary>
    /// Shows a player at the position and fires it.
    /// </summary>
    public ProjectilePlayer PopObj(Vector3 position, ProjectileRes res, ProjectileAttr attr)
    {
        ProjectilePlayer player = PopObj(position);
        player.Initialize(res, attr, this);
        player.Play();
        return player;
    }

    /// <summary>
    /// Shows a player at the position without firing it.
    /// </summary>
    public ProjectilePlayer PopObj(Vector3 position)
    {
        ProjectilePlayer player = m_kPlayers.Find((ProjectilePlayer each) => each.gameObject.activeSelf == false);
        if (player == null)
        {
            grow(m_nGrowCount);
            player = m_kPlayers[m_kPlayers.Count - 1];
        }
        player.transform.position = position;
        player.gameObject.SetActive(true);
        return player;
    }

    public void PushObj(ProjectilePlayer player)
    {
        player.Stop();
        player.gameObject.SetActive(false);
    }

    /// <summary>
    /// Message: hides every player that is out.
    /// </summary>
    public void ForcePushWholeProjectile()
    {
        for (int i = 0; i < m_kPlayers.Count; i++)
        {
            if (m_kPlayers[i].gameObject.activeSelf)
            {
                PushObj(m_kPlayers[i]);
            }
        }
    }

    #endregion Pop and Push
}
