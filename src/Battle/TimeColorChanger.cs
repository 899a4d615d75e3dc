using UnityEngine;

/// <summary>
/// The colour laid over pawns for the current time of the battle day.
/// </summary>
public class TimeColorChanger : MonoBehaviour
{
    public Color PawnAddColor = Color.white;

    /// <summary>
    /// The current pawn colour with the given alpha.
    /// </summary>
    public Color GetCurrentPawnAddColor(int alpha)
    {
        Color color = PawnAddColor;
        color.a = alpha;
        return color;
    }
}
