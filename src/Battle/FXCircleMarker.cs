using UnityEngine;

/// <summary>
/// Marks a ring effect, so it can be found and cleared.
/// </summary>
public class FXCircleMarker : MonoBehaviour
{
}
