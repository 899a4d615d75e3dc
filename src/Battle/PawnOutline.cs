using UnityEngine;

/// <summary>
/// Outline of a pawn: a copy of its body sprite in OutColor, Width times as big, moved by
/// AdjustOutline and drawn just behind the body.
/// </summary>
public class PawnOutline : MonoBehaviour
{
    public Color OutColor;
    public float Width;
    public Vector3 AdjustOutline;

    public SpriteRenderer Outline { get; private set; }

    public void Initialize()
    {
        SpriteRenderer body = GetComponentInChildren<SpriteRenderer>();
        if (body == null) { return; }

        GameObject outlineObject = new GameObject("Outline");
        outlineObject.transform.SetParent(body.transform);
        outlineObject.transform.localPosition = AdjustOutline;
        outlineObject.transform.localScale = Vector3.one * Width;

        Outline = outlineObject.AddComponent<SpriteRenderer>();
        Outline.sprite = body.sprite;
        Outline.color = OutColor;
        Outline.sortingOrder = body.sortingOrder - 1;
    }
}
