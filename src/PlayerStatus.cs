/// <summary>
/// プレイヤーの所持数やステータス。サーバーの UserData のキーの順に受け取る
/// </summary>
public class PlayerStatus
{
	public string name;
	public int nadePoint;
	public int npLeftTime;
	public int bell;
	public int goldBell;
	public int can;
	public string birthday;
	public int roomMaxNum;
	public int presentNum;
	public int cameraTutorial;
	public int catMax;

	/// <summary>
	/// ごはん(アイテムID 1..3)の所持数
	/// </summary>
	private int[] foodNum;

	/// <summary>
	/// Takes every UserData field in server order and hands them to init, so creation and later
	/// refreshes fill the same fields.
	/// </summary>
	public PlayerStatus(int user_id, string player_name, int nade_point, int np_left_time, int player_lv, int player_max_exp, int player_min_exp, int player_exp, int bell, int bell_gold, int fish, int can, string birthday, int room_step, int present_num, int notice_num, int mission_item_num, int friend_request_num, int camera_tutorial, int house_cat_num, int house_cat_max, int katuobushi, int koukyuKatuobushi, int saiKoukyuKatuobushi)
	{
		init(user_id, player_name, nade_point, np_left_time, player_lv, player_max_exp, player_min_exp, player_exp, bell, bell_gold, fish, can, birthday, room_step, present_num, notice_num, mission_item_num, friend_request_num, camera_tutorial, house_cat_num, house_cat_max, katuobushi, koukyuKatuobushi, saiKoukyuKatuobushi);
	}

	/// <summary>
	/// サーバーの値で入れ直す。画面で使わない値(レベル・経験値・おさかな等)は受け取るだけ
	/// </summary>
	public void init(int user_id, string player_name, int nade_point, int np_left_time, int player_lv, int player_max_exp, int player_min_exp, int player_exp, int bell, int bell_gold, int fish, int can, string birthday, int room_step, int present_num, int notice_num, int mission_item_num, int friend_request_num, int camera_tutorial, int house_cat_num, int house_cat_max, int katuobushi, int koukyuKatuobushi, int saiKoukyuKatuobushi)
	{
		this.name = player_name;
		this.nadePoint = nade_point;
		this.npLeftTime = np_left_time;
		this.bell = bell;
		// おさかなの数としてゴールドベルを使う
		this.goldBell = bell_gold;
		this.can = can;
		this.birthday = birthday;
		// The room limit is taken from room_step and the cat limit from house_cat_max.
		this.roomMaxNum = room_step;
		this.presentNum = present_num;
		this.cameraTutorial = camera_tutorial;
		this.catMax = house_cat_max;
		// Order matters here: index 0 is item 1, index 1 is item 2 and index 2 is item 3, which
		// matches the lookup in GetHasCount.
		this.foodNum = new int[] { katuobushi, koukyuKatuobushi, saiKoukyuKatuobushi };
	}

	/// <summary>
	/// 報酬の種類とIDの所持数
	/// </summary>
	public int GetHasCount(int rewardType, int itemId)
	{
		// rewardType is cast to GiftData.GiftType, and only ITEM has counts here.
		switch ((GiftData.GiftType)rewardType)
		{
			case GiftData.GiftType.ITEM:
				// itemId 2 reads foodNum[1], the koukyuKatuobushi count; an itemId outside 1 to 3
				// throws IndexOutOfRangeException.
				return foodNum[itemId - 1];
			default:
				// ごはん以外は所持数を持たない
				return 0;
		}
	}
}
