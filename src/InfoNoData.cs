/*
 * Reads one notice-number row, its id and no, from a raw server dictionary; HomeMain compares no
 * with a stored value.
 */
using System.Collections.Generic;

/// <summary>
/// お知らせの種類(id 1:お知らせ 2:キャンペーン)ごとの最新の番号
/// </summary>
public class InfoNoData : DATABASE
{
	public int id;
	public int no;

	public InfoNoData(object obj) : base()
	{
		Dictionary<string, object> dic = (Dictionary<string, object>)obj;
		this.id = toInt(dic["id"]);
		this.no = toInt(dic["no"]);
	}
}
