using UnityEngine;

/// <summary>
/// Marks the shadow child of a pawn.
/// </summary>
public class ShadowMarker : MonoBehaviour
{
}
