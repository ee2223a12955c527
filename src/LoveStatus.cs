/*
 * Shows a cat's affection level and scales its gauge along x to the experience ratio.
 */
using UnityEngine;

/// <summary>
/// Live2D画面の猫のなつき度(レベルと経験値ゲージ)
/// </summary>
public class LoveStatus : MonoBehaviour
{
	public UILabel lvLabel;
	public Transform gauge;

	public void setLvNum(int lv)
	{
		lvLabel.text = lv.ToString();
	}

	/// <summary>
	/// ゲージの長さを経験値の割合にする
	/// </summary>
	public void setGauge(int now, int max)
	{
		// 30 of 120 gives 0.25; a max of zero or less gives an empty gauge.
		float rate = max > 0 ? Mathf.Clamp01((float)now / max) : 0f;
		gauge.localScale = new Vector3(rate, gauge.localScale.y, gauge.localScale.z);
	}
}
