/*
 * CameraBannerData joins an image path onto the HTML resource base URL. cameraInit requests home
 * data. gotoCamera copies the user data, the house cat list and the hidden camera draw counts into
 * shared singletons, using 0 when a count is absent, and then opens the camera scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraBannerData
{
    public CameraBannerData(string spriteURL, string webPageURL)
    {
        // For example, "b.png" becomes the base URL followed by "/b.png"; the web page URL is kept
        // exactly as given.
        this.sprite_url = Environment.HTML_RESOURCE_URL + "/" + spriteURL;
        this.web_page_url = webPageURL;
    }

    public string sprite_url { get; private set; }
    public string web_page_url { get; private set; }
}

public class CameraData : LoadDataBase<CameraData>
{
	public void cameraInit() {
		NowLoading.setVisible (true);

		Hashtable option = new Hashtable();
        option.Add("uniqueID", SceneBase.UUID);
		SceneBase.dbAccessor.loadStart("init", "Home",
			option, gotoCamera, true);
	}

	public void gotoCamera(DBResult res) {
		DBResult result = res.getNestResult("result");

		LoadDataBase<UserData>.Instance.userData = result.getNestResult ("UserData");
		LoadDataBase<HomeData>.Instance.houseCatData = ((List<object>)result["UserHouseCatData"]);

        // 隠し機能カメラ情報
		LoadDataBase<HomeData>.Instance.SelfCameraGachaNum = result.getValue<int> ("selfCameraGachaNum", 0);
		LoadDataBase<HomeData>.Instance.SelfCameraGachaMax = result.getValue<int> ("selfCameraGachaMax", 0);

		SceneBase.moveScene ("camera");
	}
}
