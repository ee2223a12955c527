/*
 * A button that opens the offer wall when tapped, and is shown only when asked to be and when
 * NoahManager reports that an offer is available.
 */
using UnityEngine;

/// <summary>
/// オファーウォールを開くボタン
/// </summary>
public class ButtonOffer : SimpleButton
{
	/// <summary>
	/// 表示するかどうか（オファーウォールを表示できる時だけ表示する）
	/// </summary>
	public bool IsShow
	{
		set { gameObject.SetActive(value && NoahManager.Instance.GetOfferFlag()); }
	}

	protected override void Start()
	{
		base.Start();

		onClickEvent.AddListener(NoahManager.Instance.OpenOffer);
	}
}
