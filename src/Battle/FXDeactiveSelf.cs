using UnityEngine;

/// <summary>
/// An effect that hides itself LifeTime seconds after it shows, to be shown again; 0 keeps it
/// shown until hidden.
/// </summary>
public class FXDeactiveSelf : MonoBehaviour
{
    public float LifeTime;

    void OnEnable()
    {
        if (LifeTime > 0f)
        {
            Invoke("DeactiveSelf", LifeTime);
        }
    }

    public void DeactiveSelf()
    {
        gameObject.SetActive(false);
    }
}
