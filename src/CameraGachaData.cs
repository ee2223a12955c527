/*
 * Loads the camera prize draw screen. cameraGachaInit shows the loading fade and requests the
 * data. gotoCameraGacha copies into this singleton the user's fish and ticket counts, cat box
 * usage, draw costs, titles and banners, then queues the move to the cameraGacha scene.
 * DB_LIST_DATA_CAT and CAMERA_GACHA_LIST_ITEM_DATA are plain cat records used by list items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraGachaData : LoadDataBase<CameraGachaData>
{
    /// <summary>
    /// The costs start at 999 and keep that value until a load arrives; a loaded response that
    /// lacks a cost key sets it to 0.
    /// </summary>
    public int oneNeedSRTicketNum = 999;
    public int oneNeedFishNum = 999;
    public int multiNeedFishNum = 999;

    public string rareGachaOneTitle;
    public string rareGachaMultiTitle;
    public int haveFishNum;
    public int haveSRTicketNum;
    public int haveUserCatNum;
    public int userCatNumMax;
    public List<BannerData> bannerDataList;

	public void cameraGachaInit() {
		NowLoading.setVisible (true);
        NowLoading.fadeIn();

		Hashtable option = new Hashtable();
        option.Add("uniqueID", SceneBase.UUID);
		SceneBase.dbAccessor.loadStart("init", "CameraGacha",
			option, gotoCameraGacha, true);
	}

	public void gotoCameraGacha(DBResult res) {
		DBResult result = res.getNestResult("result");

		LoadDataBase<UserData>.Instance.userData = result.getNestResult("UserData");
        this.haveFishNum = result.getValue<int>("fish_num", 0);
        this.haveSRTicketNum = result.getValue<int>("sr_ticket_num", 0);

        this.oneNeedFishNum = result.getValue<int>("rare_gacha_one_need_fish", 0);
        this.multiNeedFishNum = result.getValue<int>("rare_gacha_multi_need_fish", 0);

        this.oneNeedSRTicketNum = result.getValue<int>("sr_gacha_one_need_ticket", 0);


        this.haveUserCatNum = result.getValue<int>("have_user_cat_num", 0);
        this.userCatNumMax = result.getValue<int>("cat_box_num_max", 0);

        // The titles fall back to null when absent, so the screen must cope with a missing title.
        this.rareGachaOneTitle = result.getValue<string>("rare_gacha_one_title", null);
        this.rareGachaMultiTitle = result.getValue<string>("rare_gacha_multi_title", null);

        SetupBanner((List<object>)result["BannerData"]);
        

		TaskAsset task = new TaskAsset();

		//最終
		task.add(() => { 
			SceneBase.moveScene ("cameraGacha");
			task.delete();
		});

        NowLoading.setVisible(true);
		task.exec();
	}


    private void SetupBanner(List<object> resultBannerData)
	{
		// A null list leaves the previous banners in place; otherwise the list is rebuilt from
		// scratch.
		if (resultBannerData != null) {
			LoadDataBase<CameraGachaData>.Instance.bannerDataList = new List<BannerData> ();
			foreach (object data in resultBannerData) {
				Dictionary<string, object> bannerData = (Dictionary<string, object>)data;
				// Each banner needs both banner_url and destination_url; if either key is missing,
				// the indexer throws.
				var newData = new BannerData (bannerData ["banner_url"].ToString(), bannerData ["destination_url"].ToString());
				LoadDataBase<CameraGachaData>.Instance.bannerDataList.Add (newData);
			}
		}
	}
}

public class DB_LIST_DATA_CAT : DATABASE {
    public DB_LIST_DATA_CAT(object obj) { 
        Dictionary<string, object> dic = (Dictionary<string, object>)obj;
        cat_id = toInt(dic["cat_id"]);
        rarity = toInt(dic["rarity"]);
        name = toString(dic["name"]);
    }

    /// <summary>
    /// Leaves cat_id and rarity at 0 and name null.
    /// </summary>
    public DB_LIST_DATA_CAT() { }

    public int cat_id { get; set; }
    public int rarity { get; set; }
    public string name { get; set; }
}

public class CAMERA_GACHA_LIST_ITEM_DATA {
	public DB_LIST_DATA_CAT cat_data;
}
