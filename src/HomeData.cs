/*
 * Loads the home screen data from the server's Home/init call and spreads it over HomeData's
 * fields and the UserData, AdvertisementData and DressData instances. homeInit shows the loading
 * screen and moves to the home scene afterwards, while homeReload only refreshes the data. PutFood
 * places food and then runs homeInit. HomeMode and requestItemId carry the player's current
 * placing choice into the home scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ホームのデータ。Home/init で読み込み、ホーム画面へ移る
/// </summary>
public class HomeData : LoadDataBase<HomeData>
{
	/// <summary>
	/// ホーム画面のモード
	/// </summary>
	public enum Mode
	{
		Default,		// 通常
		SetFood,		// ごはんを置く場所を選ぶ
		SetAccessory,	// アクセサリを置く場所を選ぶ
		PresentDress	// コーディネートをあげる猫を選ぶ
	}

	/// <summary>
	/// HomeMain reads this at scene start to choose what to show; PutFood sets it back to Default
	/// after the server answers.
	/// </summary>
	public Mode HomeMode = Mode.Default;

	/// <summary>
	/// 置こうとしているごはん・アクセサリのID
	/// </summary>
	public int requestItemId;

	/// <summary>
	/// 家猫(サーバーのデータのまま)
	/// </summary>
	public List<object> houseCatData;

	// 隠し機能カメラ情報
	public int SelfCameraGachaNum;
	public int SelfCameraGachaMax;

	public PutFoodData[] foodData;
	public PutAccessoryData[] accessoryData;
	public UserHomeBgData backGroundData;
	public InfoNoData[] infoNoDataList;

	/// <summary>
	/// ホームのデータを読み込んでホーム画面へ
	/// </summary>
	public void homeInit()
	{
		NowLoading.setVisible(true);
		request((DBResult res) => {
			setHomeData(res);
			SceneBase.moveScene("home");
		});
	}

	/// <summary>
	/// 画面はそのままでホームのデータを読み直す
	/// </summary>
	public void homeReload(VoidCallback done = null)
	{
		request((DBResult res) => {
			setHomeData(res);
			if (done != null)
			{
				done();
			}
		});
	}

	/// <summary>
	/// 置き場所のごはんを補充してホームを読み直す
	/// </summary>
	public void PutFood(int itemId, int placeId)
	{
		NowLoading.setVisible(true);
		Hashtable option = new Hashtable() {
			{ "uniqueID", SceneBase.UUID },
			{ "itemID", itemId },
			{ "placeID", placeId }
		};
		SceneBase.dbAccessor.loadStart("put", "PutFood", option, (DBResult res) => {
			HomeMode = Mode.Default;
			// homeInit then fetches fresh data and calls moveScene("home") with the mode already
			// back at Default.
			homeInit();
		}, true, false);
	}

	private void request(DBAccessor.LoadFinish callback)
	{
		Hashtable option = new Hashtable();
		option.Add("uniqueID", SceneBase.UUID);
		SceneBase.dbAccessor.loadStart("init", "Home", option, callback, true);
	}

	private void setHomeData(DBResult res)
	{
		// Every value sits under the nested result key. UserHouseCatData is kept as raw rows
		// because HomeMain and DressUpMain build DBResult objects from them later. DressData is
		// also filled here, which is where HomeMain.createCats gets its outfit list.
		DBResult result = res.getNestResult("result");

		LoadDataBase<UserData>.Instance.userData = result.getNestResult("UserData");
		SceneBase.userID = result.getNestResult("UserData").getValue<int>("user_id");
		houseCatData = (List<object>)result["UserHouseCatData"];
		// The camera counts default to 0 when the server leaves them out.
		SelfCameraGachaNum = result.getValue<int>("selfCameraGachaNum", 0);
		SelfCameraGachaMax = result.getValue<int>("selfCameraGachaMax", 0);

		foodData = ((List<object>)result["UserPutFoodData"]).Select(i => new PutFoodData(i)).ToArray();
		accessoryData = ((List<object>)result["UserPutAccessoryData"]).Select(i => new PutAccessoryData(i)).ToArray();
		backGroundData = new UserHomeBgData(result["UserBackGroundData"]);
		infoNoDataList = ((List<object>)result["InfoNoData"]).Select(i => new InfoNoData(i)).ToArray();

		LoadDataBase<AdvertisementData>.Instance.UpdateAdvertisementData(result["UserAdvertisementData"]);
		LoadDataBase<DressData>.Instance.setDressList(result["UserDressData"]);
	}
}
