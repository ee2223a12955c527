using UnityEngine;

/// <summary>
/// プロフィール(名前・誕生日)の編集画面。決定で完了を知らせ、呼び出し元がプレイヤーのステータスに書き込む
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
		nameInput.value = DefaultUserName;
		birthdayInput.value = DefaultUserBirthday;
	}

	/// <summary>
	/// 決定ボタン
	/// </summary>
	public void Decide()
	{
		if (OnCompleteUpdateProfile != null)
		{
			OnCompleteUpdateProfile();
		}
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
