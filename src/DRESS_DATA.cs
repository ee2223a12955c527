/*
 * One owned outfit built from a decoded JSON object; both dress_id and name must be present, or
 * the dictionary lookup throws.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザーが持っているコーディネート
/// </summary>
public class DRESS_DATA : DATABASE
{
	public int dressId;
	public string name;

	public DRESS_DATA(object obj) : base()
	{
		Dictionary<string, object> dic = (Dictionary<string, object>)obj;
		this.dressId = toInt(dic["dress_id"]);
		this.name = toString(dic["name"]);
	}
}
