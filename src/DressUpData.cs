/// <summary>
/// きせかえ。着せる猫とコーディネートを持ってきせかえ画面へ移る
/// </summary>
public class DressUpData : LoadDataBase<DressUpData>
{
	public int catId;
	public int dressId;

	public void dressUpInit(int catId, int dressId)
	{
		this.catId = catId;
		this.dressId = dressId;

		NowLoading.setVisible(true);
		SceneBase.moveScene("dressUp");
	}
}
