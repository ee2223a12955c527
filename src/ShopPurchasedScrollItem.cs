/*
 * Builds a paid-item shop row. It reuses ShopItem's setItem for the name, count and icon, then
 * shows the price as yen text with no price icon, for example 120 as "¥120".
 */
using UnityEngine;

/// <summary>
/// ショップの課金アイテムの行
/// プレハブの子 "nameLabel" "numLabel" "priceLabel"(UILabel)、"itemIcon"(UI2DSprite) を使う
/// </summary>
public class ShopPurchasedScrollItem : ShopItem
{
	/// <summary>
	/// 課金アイテムの行を作る（価格は円）
	/// </summary>
	public static new ShopPurchasedScrollItem CreateShopScrollItem(GameObject prefab, ShopDB.DATA_SHOP data)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		ShopPurchasedScrollItem item = obj.GetComponent<ShopPurchasedScrollItem>();
		setItem(item, data);

		item.transform.FindDeepChild("priceLabel").GetComponent<UILabel>().text = "¥" + data.item_price;

		return item;
	}
}
