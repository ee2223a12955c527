/*
 * Builds the home scene in Start from the data HomeData loaded: house cats, placed food and
 * accessories, the menu and the NadePoint display, plus the campaign notice when a newer one
 * exists. HomeData.HomeMode decides whether cats accept an outfit gift. It also decides whether
 * food or accessory spots are shown, in which case the placed items are made unclickable. Update
 * copies the can count from UserData every frame, so setCanNum only needs to change that value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ホーム画面。homeMain という名前のオブジェクトに置き、HomeData から猫・ごはん・アクセサリ・メニュー等を作る
/// </summary>
public class HomeMain : SceneBase
{
	public GameObject catPrefab;
	public GameObject foodPutItemPrefab;
	public GameObject accessoryPutItemPrefab;
	public GameObject foodSpotPrefab;
	public GameObject accessorySpotPrefab;
	public GameObject homeMenuPrefab;
	public GameObject informationPrefab;
	public GameObject nadePointPrefab;
	public GameObject presentDressDialogPrefab;

	/// <summary>
	/// ごはんの置き場所(place_id 1 から順)
	/// </summary>
	public Transform[] foodPlaces;

	/// <summary>
	/// アクセサリの置き場所(place_id 1 から順)
	/// </summary>
	public Transform[] accessoryPlaces;

	/// <summary>
	/// 猫缶の数
	/// </summary>
	public UILabel canNumLabel;

	/// <summary>
	/// Kept from Start so updateNadePoint can refresh it later.
	/// </summary>
	private NadePoint nadePoint;

	protected void Start()
	{
		HomeData homeData = LoadDataBase<HomeData>.Instance;

		createCats(homeData);
		createFoods(homeData);
		createAccessories(homeData);

		Instantiate(homeMenuPrefab);
		nadePoint = (Instantiate(nadePointPrefab) as GameObject).GetComponent<NadePoint>();

		// まだ見ていないキャンペーン情報があれば表示
		if (homeData.infoNoDataList.Any(i => i.id == 2 && i.no > PlayerPrefs.GetInt("info_id_" + i.id, 0)))
		{
			// Shown only when a campaign entry (id 2) has a number above the one stored under
			// info_id_2. For example, no 5 against a stored 3 shows it, and a missing key counts
			// as 0.
			Instantiate(informationPrefab);
		}

		UtilSound.playVolumeBGM(BGM.BGMConst.BGM_HOME);
	}

	/// <summary>
	/// 家猫を並べる。コーディネートをあげるモードでは猫を選ぶとダイアログを出す
	/// </summary>
	private void createCats(HomeData homeData)
	{
		DRESS_DATA[] dressList = LoadDataBase<DressData>.Instance.userDressList;
		// Gifting needs at least one outfit; with an empty list the cats are created without a
		// select handler.
		bool presentDress = homeData.HomeMode == HomeData.Mode.PresentDress && dressList.Length > 0;

		foreach (object cat in homeData.houseCatData)
		{
			DBResult data = new DBResult((IDictionary<string, object>)cat);
			CatStatus sts = CatStatus.houseCat(data);
			GameObject catObject = CatHome.Instantiate(catPrefab, sts);

			if (presentDress)
			{
				CatHome catHome = catObject.transform.FindChild("picParent").GetComponent<CatHome>();
				// sts is declared inside the loop, so each handler shows the tapped cat's own
				// name; the offered outfit is always the first one in the list.
				catHome.OnCatSelectEvent += (catID) => {
					ConfirmPresentDressDialog.InstantiateConfirmDialog(presentDressDialogPrefab, dressList[0].dressId, catID, sts.name);
				};
			}
		}
	}

	/// <summary>
	/// 置いたごはん。ごはんを置くモードでは置き場所を出し、器は押せなくする
	/// </summary>
	private void createFoods(HomeData homeData)
	{
		bool setFood = homeData.HomeMode == HomeData.Mode.SetFood;

		foreach (PutFoodData food in homeData.foodData)
		{
			FoodPutItem item = FoodPutItem.CreateFoodScrollItem(foodPutItemPrefab, food);
			// placeId is 1-based, so placeId 3 goes under foodPlaces[2].
			item.transform.SetParent(foodPlaces[food.placeId - 1], false);
			// While a spot is being chosen, placed bowls ignore taps so only the spots react.
			item.collider.enabled = !setFood;
		}

		if (setFood)
		{
			for (int i = 0; i < foodPlaces.Length; i++)
			{
				// Spot IDs are i + 1 so they match the server's 1-based place_id.
				homeFoodSpot.CreateHomeSpot(foodSpotPrefab, i + 1).transform.SetParent(foodPlaces[i], false);
			}
		}
	}

	/// <summary>
	/// 置いたアクセサリ。アクセサリを置くモードでは置き場所を出し、置いたアクセサリは押せなくする
	/// </summary>
	private void createAccessories(HomeData homeData)
	{
		bool setAccessory = homeData.HomeMode == HomeData.Mode.SetAccessory;

		foreach (PutAccessoryData accessory in homeData.accessoryData)
		{
			GameObject item = AccessoryPutItem.CreateAccessoryScrollItem(accessoryPutItemPrefab, accessory);
			item.transform.SetParent(accessoryPlaces[accessory.placeId - 1], false);
			item.transform.FindChild("accessory").GetComponent<AccessoryPutItem>().ColliderEnable = !setAccessory;
		}

		if (setAccessory)
		{
			for (int i = 0; i < accessoryPlaces.Length; i++)
			{
				homeAccessorySpot.CreateHomeSpot(accessorySpotPrefab, i + 1).transform.SetParent(accessoryPlaces[i], false);
			}
		}
	}

	/// <summary>
	/// 猫缶の数(補充・おくりもの・広告のごほうびで変わる)を表示
	/// </summary>
	protected void Update()
	{
		// Read every frame, so any change to status.can, such as one from setCanNum, shows on the
		// next frame.
		canNumLabel.text = LoadDataBase<UserData>.Instance.status.can.ToString();
	}

	/// <summary>
	/// 猫缶の数を更新
	/// </summary>
	public void setCanNum(int canNum)
	{
		LoadDataBase<UserData>.Instance.status.can = canNum;
	}

	/// <summary>
	/// なでポイントの回復時間と通知を更新
	/// </summary>
	public void updateNadePoint()
	{
		nadePoint.updatePushNotification();
		nadePoint.updateLeftTime();
	}

	/// <summary>
	/// カメラガチャへ(メニューのボタンから)
	/// </summary>
	public void toCameraGacha()
	{
		LoadDataBase<CameraGachaData>.Instance.cameraGachaInit();
	}
}
