/*
 * Parses one shop row from a string-keyed dictionary into read-only fields. Every listed key must
 * be present, since the indexer throws on a missing one. Numbers pass through the base class's
 * toInt and the name through its toString.
 */
using System.Collections.Generic;

/// <summary>
/// ショップのデータ
/// </summary>
public static class ShopDB
{
	/// <summary>
	/// ショップの1行（getSceneStartData などの DataShop の要素）
	/// </summary>
	public class DATA_SHOP : DATABASE
	{
		public readonly int payment_id;
		public readonly int payment_type;	// 1:課金 それ以外:交換
		public readonly int item_type;		// 報酬の種類（GiftData.GiftType）
		public readonly int item_id;
		public readonly int item_num;
		public readonly string item_name;
		public readonly int item_price;
		public readonly int price_type;		// 交換に使う報酬の種類

		public DATA_SHOP(object obj) : base()
		{
			Dictionary<string, object> dic = (Dictionary<string, object>)obj;

			payment_id		= toInt (dic ["payment_id"]);
			payment_type	= toInt (dic ["payment_type"]);
			item_type		= toInt (dic ["item_type"]);
			item_id			= toInt (dic ["item_id"]);
			item_num		= toInt (dic ["item_num"]);
			item_name		= toString (dic ["item_name"]);
			item_price		= toInt (dic ["item_price"]);
			price_type		= toInt (dic ["price_type"]);
		}
	}
}
