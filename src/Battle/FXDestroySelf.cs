using UnityEngine;

/// <summary>
/// An effect that destroys itself LifeTime seconds after it shows; 0 keeps it until cleared.
/// </summary>
public class FXDestroySelf : MonoBehaviour
{
    public float LifeTime;

    void OnEnable()
    {
        if (LifeTime > 0f)
        {
            Invoke("DestroySelf", LifeTime);
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
