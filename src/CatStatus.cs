/*
 * Holds one cat's status for the home and Live2D screens. houseCat reads each field of a server
 * row through DBResult.getValue, which converts the decoded long, double or string values. A
 * missing key gives 0, 0f or null instead of an error, so an incomplete row still builds a cat.
 */
using UnityEngine;

/// <summary>
/// ホーム・Live2Dで表示する猫1匹のステータス(ユーザー猫ID・コーディネート・テクスチャ数・サイズはLive2D表示が別に受け取る)
/// </summary>
public class CatStatus
{
	public int catID;
	public int charaID;
	public string name;
	public int placeID;
	public int accessoryID;
	public int animeType;
	public Vector3 pos;
	public bool isLeft;

	public CatStatus(int catID, int charaID, int userCatID, string name, int placeID, int accessoryID, int animeType, float posX, float posY, int isLeft, int dressID, int texNum, int sizeType)
	{
		this.catID = catID;
		this.charaID = charaID;
		this.name = name;
		this.placeID = placeID;
		this.accessoryID = accessoryID;
		this.animeType = animeType;
		this.pos = new Vector3(posX, posY);
		// Any non-zero flag counts as left, so 1 or -1 gives true and 0 gives false.
		this.isLeft = isLeft != 0;
	}

	/// <summary>
	/// 家猫のデータ(Home/init の UserHouseCatData の1匹)から
	/// </summary>
	public static CatStatus houseCat(DBResult data)
	{
		return new CatStatus(
			data.getValue<int>("cat_id"),
			data.getValue<int>("cat_chara_id"),
			data.getValue<int>("user_cat_id"),
			data.getValue<string>("cat_name"),
			data.getValue<int>("place_id"),
			data.getValue<int>("accessory_id"),
			data.getValue<int>("anime_type"),
			data.getValue<float>("pos_x"),
			data.getValue<float>("pos_y"),
			data.getValue<int>("is_left"),
			data.getValue<int>("dress_id"),
			data.getValue<int>("TexNum"),
			data.getValue<int>("SizeType"));
	}
}
