using UnityEngine;

/// <summary>
/// Bar over a pawn: the fill is scaled along x by Value and tinted by GaugeColor; shown in full
/// or faded by the alpha calls.
/// </summary>
public class PawnGauge : MonoBehaviour
{
    public SpriteRenderer Fill;

    public const float ACTIVE_ALPHA = 1f;
    public const float DEACTIVE_ALPHA = 0f;

    private float m_fValue = 1f;
    private Color m_kGaugeColor = Color.white;

    #region Properties

    /// <summary>
    /// Fill ratio, clamped to 0..1.
    /// </summary>
    public float Value
    {
        get { return m_fValue; }
        set
        {
            m_fValue = Mathf.Clamp01(value);
            if (Fill != null)
            {
                Vector3 scale = Fill.transform.localScale;
                scale.x = m_fValue;
                Fill.transform.localScale = scale;
            }
        }
    }

    public Color GaugeColor
    {
        get { return m_kGaugeColor; }
        set
        {
            m_kGaugeColor = value;
            applyColor();
        }
    }

    public float Alpha { get; private set; } = ACTIVE_ALPHA;

    #endregion Properties

    public void SetActiveAlpha()
    {
        Alpha = ACTIVE_ALPHA;
        applyColor();
    }

    public void SetDeactiveAlpha()
    {
        Alpha = DEACTIVE_ALPHA;
        applyColor();
    }

    void applyColor()
    {
        if (Fill == null) { return; }
        Color color = m_kGaugeColor;
        color.a *= Alpha;
        Fill.color = color;
    }
}
