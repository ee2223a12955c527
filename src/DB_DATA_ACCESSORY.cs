/*
 * Reads one accessory master row from a server dictionary into read-only fields. Each key must be
 * present or the dictionary indexer throws, and escaped "\n" pairs in the text become real
 * newlines.
 */
using System;
using System.Collections.Generic;

public class DB_DATA_ACCESSORY : DATABASE
{
	public readonly int accessory_id;
	public readonly int rarity;
	public readonly string name;
	public readonly int size_type;
	public readonly int call_cat_num;
	public readonly int anime_type;
	public readonly string detail_text;

	public DB_DATA_ACCESSORY(object obj) : base()
	{
		Dictionary<string, object> dic = (Dictionary<string, object>)obj;

		accessory_id	= toInt (dic ["acc_id"]);
		rarity			= toInt (dic ["rarity"]);
		name			= toString (dic ["name"]);
		size_type		= toInt (dic ["size_type"]);
		call_cat_num	= toInt (dic ["call_cat_num"]);
		anime_type		= toInt (dic ["anime_type"]);
		detail_text		= toString (dic["text"]).Replace ("\\n", "\n");
	}
}
