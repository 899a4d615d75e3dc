using UnityEngine;

/// <summary>
/// Flies a projectile to its target position at its speed, one step per frame, then hands it
/// to the attribute's death callback.
/// </summary>
public class ProjectilePlayer : MonoBehaviour
{
    public ProjectileRes Res { get; private set; }
    public ProjectileAttr Attr { get; private set; }
    public ProjectilePool Pool { get; private set; }
    public bool IsPlaying { get; private set; }

    public void Initialize(ProjectileRes res, ProjectileAttr attr, ProjectilePool pool)
    {
        Res = res;
        Attr = attr;
        Pool = pool;
        IsPlaying = false;
    }

    public void Play()
    {
        IsPlaying = true;
    }

    public void Stop()
    {
        IsPlaying = false;
    }

    void Update()
    {
        if (IsPlaying == false) { return; }

        Vector3 pos = transform.position;
        Vector3 toTarget = Attr.TargetPosition - pos;
        float step = Res.Speed * Time.deltaTime;
        if (toTarget.magnitude > step)
        {
            transform.position = pos + toTarget.normalized * step;
            return;
        }

        transform.position = Attr.TargetPosition;
        IsPlaying = false;
        Attr.OnProjectilePlayerDeath(this);
    }
}
