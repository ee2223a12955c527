/*
 * Builds a shop row from a prefab and a shop record, filling child labels and icons found by name.
 * setItem fills the name, count and item icon and is shared with the paid-item row.
 * CreateShopScrollItem adds the exchange price as a number beside the icon of the reward type used
 * to pay.
 */
using UnityEngine;

/// <summary>
/// ショップの交換アイテムの行
/// プレハブの子 "nameLabel" "numLabel" "priceLabel"(UILabel)、"itemIcon" "priceIcon"(UI2DSprite) を使う
/// </summary>
public class ShopItem : SimpleButton
{
	/// <summary>
	/// 交換アイテムの行を作る（価格は交換に使う報酬のアイコンと数）
	/// </summary>
	public static ShopItem CreateShopScrollItem(GameObject prefab, ShopDB.DATA_SHOP data)
	{
		// The prefab must carry a ShopItem component; otherwise GetComponent returns null and
		// setItem throws.
		GameObject obj = Instantiate(prefab) as GameObject;
		ShopItem item = obj.GetComponent<ShopItem>();
		setItem(item, data);

		item.transform.FindDeepChild("priceLabel").GetComponent<UILabel>().text = data.item_price.ToString();
		// Id 0 is passed, so the price icon is chosen by reward type alone. The sprite appears
		// later, when the asset load calls back.
		Util.setRewardSprite(item.transform.FindDeepChild("priceIcon").GetComponent<UI2DSprite>(), data.price_type, 0, "s");

		return item;
	}

	/// <summary>
	/// 行に商品の名前・個数・アイコンを表示する
	/// </summary>
	protected static void setItem(ShopItem item, ShopDB.DATA_SHOP data)
	{
		item.transform.FindDeepChild("nameLabel").GetComponent<UILabel>().text = data.item_name;
		// For example, item_num 5 shows as "× 5".
		item.transform.FindDeepChild("numLabel").GetComponent<UILabel>().text = "× " + data.item_num;
		Util.setRewardSprite(item.transform.FindDeepChild("itemIcon").GetComponent<UI2DSprite>(), data.item_type, data.item_id, "s");
	}
}
