/*
 * Edits the player's name and birthday: Start fills the inputs from the defaults, Decide posts
 * them to Index/updateProfile, and success raises OnCompleteUpdateProfile. The local PlayerStatus
 * changes only when the caller runs UpdateLocalUserProfile, so a failed update leaves it as it
 * was.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// プロフィール(名前・誕生日)の編集画面。決定でサーバーへ送り、更新できたら完了を知らせ、呼び出し元がプレイヤーのステータスに書き込む
/// </summary>
public class ProfileMain : MonoBehaviour
{
	public UIInput nameInput;
	public UIInput birthdayInput;

	/// <summary>
	/// 最初に表示する名前
	/// </summary>
	public string DefaultUserName;

	/// <summary>
	/// 最初に表示する誕生日
	/// </summary>
	public string DefaultUserBirthday;

	/// <summary>
	/// ユーザーが無ければ作るか(ホームから開く時は作成済みなのでfalse)
	/// </summary>
	public bool IsUserCreateIfNotExist;

	/// <summary>
	/// 決定した時
	/// </summary>
	public event VoidCallback OnCompleteUpdateProfile;

	void Start()
	{
		// The defaults must be set before Start runs, for example right after the screen is
		// instantiated.
		nameInput.value = DefaultUserName;
		birthdayInput.value = DefaultUserBirthday;
	}

	/// <summary>
	/// 決定ボタン。名前と誕生日をサーバーへ送り、失敗したらエラーを出して画面はそのまま
	/// </summary>
	public void Decide()
	{
		Hashtable post = new Hashtable()
		{
			{"uniqueID", SceneBase.UUID},
			{"player_name", nameInput.value},
			{"birthday", birthdayInput.value}
		};
		SceneBase.dbAccessor.loadStart("updateProfile", "Index", post, (DBResult res) => {
			// Any result other than code 200, including a missing code read as 0, shows the error
			// and skips the event.
			if (res.getValue<int>("result_code", 0) != 200)
			{
				SceneBase.dbAccessor.GetComponent<SceneBase>().displayPopup("プロフィールの更新にしっぱいしたにゃ！", "エラー", null, null, DialogPopup.Type.OK);
				return;
			}
			if (OnCompleteUpdateProfile != null)
			{
				OnCompleteUpdateProfile();
			}
		}, true, false);
	}

	/// <summary>
	/// 入力した名前と誕生日をプレイヤーのステータスに書き込む
	/// </summary>
	public void UpdateLocalUserProfile()
	{
		PlayerStatus status = LoadDataBase<UserData>.Instance.status;
		status.name = nameInput.value;
		status.birthday = birthdayInput.value;
	}
}
