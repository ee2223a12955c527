/*
 * Holds the player's status, filled from a server result. Assigning userData builds the
 * PlayerStatus on first use and re-initializes the same object on later assignments.
 */
using UnityEngine;

public class UserData : LoadDataBase<UserData> {

	public PlayerStatus status;

	/// <summary>
	/// Write-only. Each field is read by key with getValue, and the argument order must match both
	/// the PlayerStatus constructor and init. Both branches list the same 24 keys in the same
	/// order, so adding a field means editing both branches.
	/// </summary>
	public DBResult userData{
		set{
			if (status == null) {
				status = new PlayerStatus (
					value.getValue<int> ("user_id"),
					value.getValue<string> ("player_name"),
					value.getValue<int> ("nade_point"),
					value.getValue<int> ("np_left_time"),
					value.getValue<int> ("player_lv"),
					value.getValue<int> ("player_max_exp"),
					value.getValue<int> ("player_min_exp"),
					value.getValue<int> ("player_exp"),
					value.getValue<int> ("bell"),
					value.getValue<int> ("bell_gold"),
					value.getValue<int> ("fish"),
					value.getValue<int> ("can"),
					value.getValue<string> ("birthday"),
					value.getValue<int> ("room_step"),
					value.getValue<int> ("present_num"),
					value.getValue<int> ("notice_num"),
					value.getValue<int> ("mission_item_num"),
					value.getValue<int> ("friend_request_num"),
					value.getValue<int> ("camera_tutorial"),
					value.getValue<int> ("house_cat_num"),
					value.getValue<int> ("house_cat_max"),
					value.getValue<int> ("katuobushi"),
					value.getValue<int> ("koukyuKatuobushi"),
					value.getValue<int> ("saiKoukyuKatuobushi")
				);
			} else {
				// The existing object is updated in place rather than replaced, so anything
				// already holding a reference to status sees the new values.
				status.init (
					value.getValue<int> ("user_id"),
					value.getValue<string> ("player_name"),
					value.getValue<int> ("nade_point"),
					value.getValue<int> ("np_left_time"),
					value.getValue<int> ("player_lv"),
					value.getValue<int> ("player_max_exp"),
					value.getValue<int> ("player_min_exp"),
					value.getValue<int> ("player_exp"),
					value.getValue<int> ("bell"),
					value.getValue<int> ("bell_gold"),
					value.getValue<int> ("fish"),
					value.getValue<int> ("can"),
					value.getValue<string> ("birthday"),
					value.getValue<int> ("room_step"),
					value.getValue<int> ("present_num"),
					value.getValue<int> ("notice_num"),
					value.getValue<int> ("mission_item_num"),
					value.getValue<int> ("friend_request_num"),
					value.getValue<int> ("camera_tutorial"),
					value.getValue<int> ("house_cat_num"),
					value.getValue<int> ("house_cat_max"),
					value.getValue<int> ("katuobushi"),
					value.getValue<int> ("koukyuKatuobushi"),
					value.getValue<int> ("saiKoukyuKatuobushi")
				);
			}
		}
	}
}
