/*
 * Drives a sprite bar. Awake finds the "bg" and "gauge" children, applies the chosen sprites and
 * resets the range to 0 of 1. setValue shows the filled fraction by scaling the gauge child, while
 * the cover sprite sits on this object's own SpriteRenderer. Subclasses such as HpGauge override
 * setValue to add colouring on top of the scaling.
 */
using UnityEngine;

public class Gauge : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to 1, so calling setValue without setMaxValue treats the value itself as the
    /// fraction.
    /// </summary>
    protected float _maxValue;
    protected float _value;

    protected SpriteRenderer coverRenderer;
    protected SpriteRenderer bgRenderer;
    protected SpriteRenderer gaugeRenderer;

    public Color gaugeColor { get { return gaugeRenderer.color; } }

    public Sprite spriteCover;
    public Sprite spriteGauge;
    public Sprite spriteBg;

    protected GameObject bg;
    protected GameObject gauge;

    protected virtual void Awake()
    {
        _maxValue = 1.0f;
        _value = 0.0f;

        // Both children must exist under exactly these names, or Awake throws on the null result.
        bg = transform.FindChild("bg").gameObject;
        gauge = transform.FindChild("gauge").gameObject;

        coverRenderer = transform.GetComponent<SpriteRenderer>();

        // The cover sprite is replaced only when one is assigned, keeping whatever the renderer
        // already has. The gauge and bg sprites are always assigned, even when null.
        if (spriteCover != null) coverRenderer.sprite = spriteCover;

        gaugeRenderer = gauge.GetComponent<SpriteRenderer>();
        gaugeRenderer.sprite = spriteGauge;

        bgRenderer = bg.GetComponent<SpriteRenderer>();
        bgRenderer.sprite = spriteBg;
    }

    /// <summary>
    /// アクティブなのかを設定します。
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public virtual void setActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// gauge/bgのSpriteRendererを表示するのかを設定します。
    /// 現在のHPバーでは、黒をbgの下(gauge/bgのSpriteRenderer)に敷いているため、
    //真ん中だけの表示切替を可能にしました。
    /// </summary>
    /// <param name="visible">If set to <c>true</c> visible.</param>
    public virtual void setVisible(bool visible)
    {
        // renderer here is this object's own renderer, the cover, which is toggled only if
        // present. The two children are always toggled.
        if (renderer)
        {
            renderer.enabled = visible;
        }
        gauge.renderer.enabled = visible;
        bg.renderer.enabled = visible;
    }

    /// <summary>
    /// カバーの色を設定
    /// </summary>
    /// <param name="color">Color.</param>
    public void setCoverColor(Color color)
    {
        coverRenderer.color = color;
    }

    /// <summary>
    /// メインゲージの色を設定
    /// </summary>
    /// <param name="color">Color.</param>
    public void setColor(Color color)
    {
        gaugeRenderer.color = color;
    }

    /// <summary>
    /// ゲージの最大値を設定
    /// </summary>
    /// <param name="maxValue">最大値</param>
    public void setMaxValue(float maxValue)
    {
        _maxValue = maxValue;
    }

    /// <summary>
    /// ゲージの値を設定します。
    /// </summary>
    /// <param name="value"></param>
    /// <param name="yFlg"></param>
    public virtual void setValue(float value, bool yFlg = false)
    {
        _value = value;

        // Only the upper bound is clamped. Value 30 of max 120 gives 0.25, 150 gives 1, and a
        // negative value gives a negative scale that mirrors the bar. A max of 0 makes the
        // division yield infinity or NaN.
        float scale = _value / _maxValue;
        if (scale > 1.0f)
        {
            scale = 1.0f;
        }
        float yScale;
        // With yFlg false only the width shrinks; with true both axes shrink by the same fraction.
        if (yFlg == false)
        {
            yScale = 1.0f;
        }
        else
        {
            yScale = scale;
        }

        gauge.transform.localScale = new Vector3(scale, yScale, 1.0f);
    }
}
