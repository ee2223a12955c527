/*
 * Holds the user's outfit list, which HomeData.setHomeData fills by turning each raw server row
 * into a DRESS_DATA.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ユーザーのコーディネート一覧(ホームのデータと一緒に読み込む)
/// </summary>
public class DressData : LoadDataBase<DressData>
{
	public DRESS_DATA[] userDressList;

	public void setDressList(object resultDataArray)
	{
		userDressList = ((List<object>)resultDataArray).Select(i => new DRESS_DATA(i)).ToArray();
	}
}
