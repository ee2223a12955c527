/*
 * Records which house cat and outfit to dress up, then requests DressUp/init from the server. When
 * the server answers it moves to the dressUp scene, where DressUpMain reads catId and dressId.
 */
using System.Collections;

/// <summary>
/// きせかえ。猫にコーディネートを着せて、その猫とコーディネートを持ってきせかえ画面へ移る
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
		Hashtable option = new Hashtable() {
			{ "uniqueID", SceneBase.UUID },
			{ "catID", catId },
			{ "dressID", dressId }
		};
		SceneBase.dbAccessor.loadStart("init", "DressUp", option, (DBResult res) => {
			SceneBase.moveScene("dressUp");
		}, true);
	}
}
