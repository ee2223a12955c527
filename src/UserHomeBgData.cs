/*
 * Reads a user's home background from a string-keyed dictionary: three part ids into partsIds,
 * where indexes 0 to 2 hold part_bg_1 to part_bg_3, plus the background sprite id.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザーのホーム背景。部屋ごと(1..3)のパーツIDと、それから決まる背景画像ID
/// </summary>
public class UserHomeBgData : DATABASE
{
	public int[] partsIds;
	public int BgSpriteId;

	public UserHomeBgData(object obj) : base()
	{
		Dictionary<string, object> dic = (Dictionary<string, object>)obj;
		this.partsIds = new int[] {
			toInt(dic["part_bg_1"]),
			toInt(dic["part_bg_2"]),
			toInt(dic["part_bg_3"])
		};
		this.BgSpriteId = toInt(dic["bg_sprite_id"]);
	}
}
