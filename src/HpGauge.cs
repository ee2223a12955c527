/*
 * A Gauge whose bar colour follows the filled fraction (red below 0.3, yellow below 0.6, green
 * otherwise) and whose cover sprite is picked by element type.
 */
using UnityEngine;

public class HpGauge : Gauge
{
    /// <summary>
    /// 残りゲージが黄色になる割合
    /// </summary>
    private const float HP_COLOR_YELLOW_VALUE = 0.6f;

    /// <summary>
    /// 残りゲージが赤色になる割合
    /// </summary>
    private const float HP_COLOR_RED_VALUE = 0.3f;

    public Sprite[] spriteType = new Sprite[5];

    public void setElementType(ElementConst elementType)
    {
        // The element value is used as 1-based: value 1 picks spriteType[0], and a value of 0 or
        // above 5 falls outside the array.
        spriteCover = spriteType[(int)elementType - 1];
        transform.GetComponent<SpriteRenderer>().sprite = spriteCover;
    }

    /// <summary>
    /// ゲージの値を設定します。
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="yFlg">If set to <c>true</c> yF lg.</param>
    public override void setValue(float value, bool yFlg = false)
    {
        // The fraction is recomputed without the cap, so exactly 0.3 is yellow and exactly 0.6
        // is green.
        base.setValue(value, yFlg);

        float scale = _value / _maxValue;
        if (scale < HP_COLOR_RED_VALUE)
        {
            gaugeRenderer.color = Color.red;
        }
        else if (scale < HP_COLOR_YELLOW_VALUE)
        {
            gaugeRenderer.color = Color.yellow;
        }
        else
        {
            gaugeRenderer.color = Color.green;
        }
    }
}
