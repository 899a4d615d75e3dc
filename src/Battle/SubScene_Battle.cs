using UnityEngine;

/// <summary>
/// The battle scene's parts.
/// </summary>
public class SubScene_Battle : MonoBehaviour
{
    public TimeColorChanger TimeColorChanger;
    public Transform BeastsProjectilePool;
}
