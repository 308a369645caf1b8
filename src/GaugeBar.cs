/*
 * Sprite gauge whose fill is the x scale of the Gauge transform. Values are clamped to 0..1.
 * Colour changes keep the current alpha. Both sprites can be dimmed to 0.35 alpha or restored to
 * fully opaque.
 */
using UnityEngine;

public class GaugeBar : MonoBehaviour
{
    private const float DEACTIVE_ALPHA = 0.35f;

    public SpriteRenderer Gauge;
    public SpriteRenderer Background;

    public float Value
    {
        set
        {
            Vector3 scale = Gauge.transform.localScale;
            scale.x = Mathf.Max(0f, Mathf.Min(1f, value));
            Gauge.transform.localScale = scale;
        }
    }

    public Color GaugeColor
    {
        set
        {
            // Keeps the gauge's current alpha, so setting a new colour does not undo a dimmed
            // state.
            value.a = Gauge.color.a;
            Gauge.color = value;
        }
    }

    public void SetActiveAlpha()
    {
        setAlpha(1f);
    }

    public void SetDeactiveAlpha()
    {
        setAlpha(DEACTIVE_ALPHA);
    }

    private void setAlpha(float alpha)
    {
        Color color = Gauge.color;
        color.a = alpha;
        Gauge.color = color;

        color = Background.color;
        color.a = alpha;
        Background.color = color;
    }
}
