/*
 * Line-up of the cats that a camera draw can give. initCameraGachaList asks the server for the cats
 * of a colour and star rank (SR only for the SR list, the free-time variant for the self camera),
 * fills catDataList with them and calls back.
 */
using System.Collections;
using System.Collections.Generic;

public class CameraGachaListData : LoadDataBase<CameraGachaListData>
{
	public List<CAMERA_GACHA_LIST_ITEM_DATA> catDataList = new List<CAMERA_GACHA_LIST_ITEM_DATA>();

	public int count {
		get { return catDataList.Count; }
	}

	private VoidCallback cbCameraGachaList;

	public void initCameraGachaList(int color, int rank, VoidCallback cbFunc, bool onlySR, bool freeTime) {
		cbCameraGachaList = cbFunc;
		NowLoading.setVisible(true);

		Hashtable option = new Hashtable(){
			{ "uniqueID", SceneBase.UUID },
			{ "cameraColor", color },
			{ "rank", rank },
			{ "onlySR", onlySR ? 1 : 0 },
			{ "freeTime", freeTime ? 1 : 0 }
		};
		SceneBase.dbAccessor.loadStart("getCatList", "CameraGacha", option, gotoCameraGachaList, true, false);
	}

	public void gotoCameraGachaList(DBResult res) {
		NowLoading.setVisible(false);
		DBResult result = res.getNestResult("result");

		// 猫リストの作り直し
		catDataList = new List<CAMERA_GACHA_LIST_ITEM_DATA>();
		List<object> catList = result["catList"] as List<object>;
		if (catList != null) {
			foreach (object cat in catList) {
				CAMERA_GACHA_LIST_ITEM_DATA item = new CAMERA_GACHA_LIST_ITEM_DATA();
				item.cat_data = new DB_LIST_DATA_CAT(cat);
				catDataList.Add(item);
			}
		}

		if (cbCameraGachaList != null) {
			cbCameraGachaList();
		}
	}
}
