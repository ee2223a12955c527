/*
 * Builds the dress-up scene by finding the house cat whose cat_id matches DressUpData.catId in the
 * loaded home data, then spawning its Live2D model wearing DressUpData.dressId.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// きせかえ画面。dressUpMain という名前のオブジェクトに置き、コーディネートを着た家猫をLive2Dで出す(さわる・なでることができる)
/// </summary>
public class DressUpMain : SceneBase
{
	public GameObject catPrefab;

	protected void Start()
	{
		DressUpData dressUpData = LoadDataBase<DressUpData>.Instance;
		// First throws if no house cat has that cat_id, so the home data must include the chosen
		// cat.
		DBResult data = LoadDataBase<HomeData>.Instance.houseCatData
			.Select(i => new DBResult((IDictionary<string, object>)i))
			.First(i => i.getValue<int>("cat_id") == dressUpData.catId);

		SimpleModel.Instantiate(catPrefab, CatStatus.houseCat(data), dressUpData.dressId, data.getValue<int>("TexNum"), data.getValue<int>("SizeType"), true);
	}
}
