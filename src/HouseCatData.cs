/// <summary>
/// 家猫の設定。家猫の一覧はホームのデータ(HomeData.houseCatData)を使う
/// </summary>
public class HouseCatData : LoadDataBase<HouseCatData>
{
	/// <summary>
	/// 家猫設定画面へ
	/// </summary>
	public void Init()
	{
		NowLoading.setVisible(true);
		SceneBase.moveScene("houseCat");
	}
}
