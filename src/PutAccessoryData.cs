/*
 * Reads one placed accessory from a raw server dictionary; placeId is 1-based, so HomeMain puts
 * place 1 under accessoryPlaces[0].
 */
using System.Collections.Generic;

/// <summary>
/// ホームの置き場所に置いたアクセサリ
/// </summary>
public class PutAccessoryData : DATABASE
{
	public int placeId;
	public int accessory_id;

	public PutAccessoryData(object obj) : base()
	{
		Dictionary<string, object> dic = (Dictionary<string, object>)obj;
		this.placeId = toInt(dic["place_id"]);
		this.accessory_id = toInt(dic["accessory_id"]);
	}
}
