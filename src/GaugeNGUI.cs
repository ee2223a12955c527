/*
 * Applies the same fill logic as Gauge to NGUI UI2DSprite widgets. Awake finds the "bg" and
 * "gauge" children, assigns their sprite2D, and optionally sets this object's own UI2DSprite to
 * the cover sprite. setValue then scales the gauge child by value over max, capped at 1.
 */
using UnityEngine;

public class GaugeNGUI : MonoBehaviour
{
    protected float _maxValue;
    protected float _value;

    protected UI2DSprite bgRenderer;
    protected UI2DSprite gaugeRenderer;

    public Sprite spriteCover;
    public Sprite spriteGauge;
    public Sprite spriteBg;

    protected GameObject bg;
    protected GameObject gauge;

    protected virtual void Awake()
    {
        _maxValue = 1.0f;
        _value = 0.0f;

        bg = transform.FindChild("bg").gameObject;
        gauge = transform.FindChild("gauge").gameObject;

        // The cover UI2DSprite is fetched only when a cover sprite is set, and no reference to it
        // is kept.
        if (spriteCover != null) transform.GetComponent<UI2DSprite>().sprite2D = spriteCover;

        gaugeRenderer = gauge.GetComponent<UI2DSprite>();
        gaugeRenderer.sprite2D = spriteGauge;

        bgRenderer = bg.GetComponent<UI2DSprite>();
        bgRenderer.sprite2D = spriteBg;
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
        // This object's renderer is switched if it has one; gauge and bg are switched through their
        // UI2DSprite widgets, which have no Renderer.
        if (renderer)
        {
            renderer.enabled = visible;
        }
        gaugeRenderer.enabled = visible;
        bgRenderer.enabled = visible;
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

        // For example, value 45 with max 60 gives a width of 0.75. Values above max stay at 1, and
        // nothing lifts values below 0.
        float scale = _value / _maxValue;
        if (scale > 1.0f)
        {
            scale = 1.0f;
        }
        float yScale;
        // yFlg true shrinks the height by the same fraction; false keeps the full height.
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
