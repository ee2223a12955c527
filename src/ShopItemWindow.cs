/*
 * Shows the shop tabs of the current mode and reports the selected tab's item and payment filters
 * to listeners. Awake binds each configured Tab to the SimpleButton child of the same name and
 * wires its click to SelectTab, so tabs must be set before Awake and every name must match a
 * child. SetShopMode hides other modes' tabs and picks one. SelectTab disables the chosen tab's
 * button and raises OnUpdateTabItemEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ショップのタブ
/// タブを選ぶと、そのタブで表示するアイテムの種類と支払いの種類を通知する
/// </summary>
public class ShopItemWindow : MonoBehaviour
{
	/// <summary>
	/// タブの設定
	/// </summary>
	[Serializable]
	public class Tab
	{
		public string name;				// タブのボタン(SimpleButton)のオブジェクト名 "tab0" "tab1"...
		public ShopMain.Mode mode;		// このタブを表示するモード
		public int[] itemTypes;			// 表示するアイテムの種類
		public int[] paymentTypes;		// 表示する支払いの種類
	}

	public Tab[] tabs;

	/// <summary>
	/// タブが選ばれた時（アイテムの種類, 支払いの種類）
	/// </summary>
	public event Action<int[], int[]> OnUpdateTabItemEvent;

	private Dictionary<Tab, SimpleButton> tabButtons = new Dictionary<Tab, SimpleButton>();
	private Tab selectTab;

	protected void Awake()
	{
		foreach (Tab tab in tabs)
		{
			// Copies the loop variable so each click listener captures its own tab.
			Tab target = tab;
			SimpleButton button = transform.FindDeepChild(tab.name).GetComponent<SimpleButton>();
			button.onClickEvent.AddListener(() => SelectTab(target));
			// A Tab listed twice throws here, since Dictionary.Add rejects duplicate keys.
			tabButtons.Add(tab, button);
		}
	}

	/// <summary>
	/// モードのタブを表示して選び直す
	/// 同じモードのままなら選んでいるタブ、変わったら最初に選ぶタブ（なければモードの先頭）
	/// </summary>
	public void SetShopMode(ShopMain.Mode mode)
	{
		foreach (Tab tab in tabs)
		{
			tabButtons[tab].gameObject.SetActive(tab.mode == mode);
		}

		if (selectTab == null || selectTab.mode != mode)
		{
			Tab[] modeTabs = tabs.Where(i => i.mode == mode).ToArray();
			// Prefers the tab named by ShopData.FirstSelectTabName. If no tab of this mode has
			// that name, the mode's first tab is used, and null if the mode has no tabs.
			selectTab = modeTabs.FirstOrDefault(i => i.name == LoadDataBase<ShopData>.Instance.FirstSelectTabName) ?? modeTabs.FirstOrDefault();
		}

		if (selectTab != null)
		{
			// Selects again even when the tab is unchanged, so listeners receive the filters after
			// every mode set.
			SelectTab(selectTab);
		}
	}

	private void SelectTab(Tab tab)
	{
		selectTab = tab;

		// 選んでいるタブは押せなくする
		foreach (Tab i in tabs)
		{
			tabButtons[i].EnableButton = i != tab;
		}

		if (OnUpdateTabItemEvent != null)
		{
			OnUpdateTabItemEvent(tab.itemTypes, tab.paymentTypes);
		}
	}
}
