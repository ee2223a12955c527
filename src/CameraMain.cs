using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Drives the camera screen. Start sets up the webcam view and shows the take-photo scene.
/// takePhoto grabs a frame, turns it a quarter turn and runs the cat face detector; after a home
/// data reload the result scene shows colour, stars and cost. From the result the player can open
/// the matching gacha list, or confirm birth: colour and rank go to the server, each returned cat
/// is queued for the birth scene with a naming window, and the game moves to that scene. If a self
/// camera gacha count is positive but the house cat slots are full, a dialog appears instead.
/// </summary>
public class CameraMain : MonoBehaviour {

	public delegate void OnSuccess();
	public delegate void OnError(string errorCode,string detail);

	public CameraTexture cameraTexture;
	public GameObject debugCube;

	[SerializeField]
	CatFaceDetectResult detectResult;

	public GameObject dialogPrefab;

	public GameObject userCatNameInputWindowPrefab;

	public GameObject tutorialPrefab;

	public GameObject confirmPopupPrefab;
	public GameObject cameraBannerPrefab;
	public GameObject cameraBannerManagerPrefab;

	public GameObject sceneTakePhoto;
	public SceneDetectResult sceneResult;

	/// <summary>
	/// Guards onDecideBirth against a second request and is reset each time a result is shown.
	/// </summary>
	bool decideFlg = false;

	CameraBannerManager cameraBannerManager;

	public GameObject cameraGachaListPrefab;
	public GameObject liliyaAnnounceDialogPrefab;

	public GameObject itemWindowPrefab;

	public static string CAMERA_NOTICE_1 = String.Empty;
	public static string CAMERA_NOTICE_2 = String.Empty;
	public static string CAMERA_NOTICE_3 = String.Empty;
	public static string CAMERA_NOTICE_4 = String.Empty;
	public static string CAMERA_NOTICE_5 = String.Empty;
	public static string CAMERA_NOTICE_100 = String.Empty;

	public int GoldBellNow { 
		get {
			return LoadDataBase<UserData>.Instance.status.goldBell;
		}
	}

	/// <summary>
	/// cameraTexture.init throws when no camera exists, so on such a device the rest of Start,
	/// including the scene switch, does not run.
	/// </summary>
	void Start()
	{
		cameraTexture = GameObject.Find("cameraTextureCube").GetComponent<CameraTexture>();
		cameraTexture.init();

		NowLoading.setVisible(false);
		NowLoading.fadeIn();

		UtilSound.playVolumeBGM(BGM.BGMConst.BGM_HOME, true);

		toSceneTakePhoto();
	}
	
	/// <summary>
	/// Also used after a birth request and when the full-house dialog is declined; the banner
	/// manager is toggled only if one has been set.
	/// </summary>
	public void toSceneTakePhoto() {
		cameraTexture.play();
		sceneTakePhoto.SetActive(true);
		sceneResult.gameObject.SetActive(false);
		if (cameraBannerManager != null)
		{
			cameraBannerManager.gameObject.SetActive(true);
		}
	}

	public void takePhoto() {

		var webcamTexture = cameraTexture.getWebcamTexture();

		Color32[] pixels = webcamTexture.GetPixels32 ();

		Color32[] fixedPixels = new Color32[pixels.Length];

		Debug.Log ("+++++++++++++++++++++++++++:" + webcamTexture.width + ":" + webcamTexture.height + ":" + pixels.Length);

		// Each source pixel lands in a buffer laid out height wide and width tall, with source
		// columns becoming rows.
		for (int i = 0; i < pixels.Length; i++) {

			int y = 0 ;
			int x = i % webcamTexture.width;
			if(i == 0) {
			} else {
				y = i / webcamTexture.width;
			}
			// Maps source (x, y) to row x, column height-1-y. With width 4 and height 3, i = 5
			// gives x 1, y 1, index 2 + 3 - 1 = 4.
			int index = (webcamTexture.height - 1) + (webcamTexture.height * x) - y;

			fixedPixels[index] = pixels[i];
		}

		// Reversing the whole buffer flips both axes to complete the quarter turn, so the texture
		// below is height wide and width tall.
		Array.Reverse(fixedPixels);

		Texture2D texture = new Texture2D (webcamTexture.height, webcamTexture.width);

		texture.SetPixels32 (fixedPixels);
		texture.Apply ();

		// Shows the turned frame on debugCube for a visual check.
		debugCube.renderer.material.mainTexture = texture;

		// Detection gets the turned pixels with swapped dimensions to match their layout.
		detectResult = CatFaceDetector.detectCatFace (ref fixedPixels, webcamTexture.height, webcamTexture.width);

		NowLoading.setVisible(false);

		toSceneDetectResult();
	}

	IEnumerator debug_uploadImageToServer(WebCamTexture webcamTexture)
	{
		Texture2D snap = new Texture2D(webcamTexture.width, webcamTexture.height);
		snap.SetPixels(webcamTexture.GetPixels() );
		snap.Apply();
		byte[] file = snap.EncodeToJPG();
		string uploadURL = "http://debug-upload.example/debugTemp.php";
		WWWForm postForm = new WWWForm();

		postForm.AddBinaryData ("fileToUpload", file, "fileToUpload.jpg",  "image/jpg");
		WWW upload = new WWW(uploadURL, postForm);
		yield return upload;
		if (upload.error == null) {
			Debug.Log("upload done :" + upload.text);
		} else {
			Debug.Log("Error during upload: " + upload.error);
		}
	}
	
	/// <summary>
	/// The result scene is built only after the home data reload finishes, because the slot check
	/// reads the reloaded counts.
	/// </summary>
	void toSceneDetectResult() {
		LoadDataBase<HomeData>.Instance.homeReload(toSceneDetectResultCallback_Free);
	}
	void toSceneDetectResultCallback_Free() {
		sceneTakePhoto.SetActive(false);
		// The slot check applies only while SelfCameraGachaNum is positive; otherwise the result
		// is shown whatever the free slots. On the full-house dialog, agreeing calls HouseCatData
		// Init and declining returns to shooting.
		if (LoadDataBase<HomeData>.Instance.SelfCameraGachaNum > 0) {
			if (LoadDataBase<UserData>.Instance.status.catMax <= LoadDataBase<HomeData>.Instance.houseCatData.Count) {

				Util.setHitEnable (true);
				var dialog = LiliyaAnnounceDialog.Popup(liliyaAnnounceDialogPrefab,"にゃんこ化するにゃ","家猫枠が空いてないにゃ！\n設定画面に行くにゃ？",DialogPopup.Type.IIE_HAI, LiliyaAnnounceDialog.LiliyaPose.Sad);
				dialog.OnAgreeEvent += new System.Action(() => {
					LoadDataBase<HouseCatData>.Instance.Init();
				});
				dialog.OnDegreeEvent += new System.Action(() => {

					toSceneTakePhoto();
				});
				
				return;

			}

		}
		sceneResult.gameObject.SetActive(true);
		if (cameraBannerManager != null)
		{
			cameraBannerManager.gameObject.SetActive(false);
		}
		Util.setHitEnable (true);
		// The cost from detection is replaced with 0 before it is displayed.
		detectResult.fishNeed = 0;

		sceneResult.setData (detectResult.colorType, detectResult.catRateStarCount, detectResult.fishNeed, GoldBellNow);

		decideFlg = false;

		Dictionary<string, object> analyticsparam = new Dictionary<string, object>();
		int colorCode = changeCameraColor(this.detectResult.colorCodeForBirth);

		analyticsparam["uid"] = SceneBase.userID;
		analyticsparam["calc_color"] = colorCode;
		analyticsparam["cat_star"] = (detectResult.catRateStarCount - 1);
		analyticsparam["version"] = "101";
	}
	
	public void onDecideBirth() {
		if (decideFlg == false) {
			decideFlg = true;
			toBirth();
		}
	}

	public void toHome () {
		LoadDataBase<HomeData>.Instance.homeInit();
		
		Destroy (gameObject);
	}

	/// <summary>
	/// Maps a CatColorConst value to the colour code sent to the server and used for the gacha
	/// list. Gray and blue share 1, and any value not listed gives 0.
	/// </summary>
	public static int changeCameraColor(int color) {
		int colorCode = 0;
		switch ((CatColorConst)color) {
		case CatColorConst.CAT_COLOR_GRAY:
		case CatColorConst.CAT_COLOR_BLUE:
			colorCode = 1;	//青の色コード
			break;
		case CatColorConst.CAT_COLOR_BLACK:
			colorCode = 2;	//黒の色コード
			break;
		case CatColorConst.CAT_COLOR_MIKE:
			colorCode = 3;	//茶の色コード
			break;
		case CatColorConst.CAT_COLOR_PINK:
			colorCode = 4;	//ピンク色コード
			break;
		case CatColorConst.CAT_COLOR_WHITE:
			colorCode = 5;	//ホワイトの色コード
			break;
		}
		return colorCode;
	}

	/// <summary>
	/// Rank is the star count minus one, so 1 to 5 stars become 0 to 4. The result scene is hidden
	/// while the list dialog is open and shown again when the dialog is destroyed.
	/// </summary>
	public void toGachaList()
	{
		int colorCode = detectResult.colorCodeForBirth;
		int rank = detectResult.catRateStarCount - 1;
		int color = changeCameraColor(colorCode);

		sceneResult.gameObject.SetActive(false);
		var dialog = CameraGachaListDialog.Popup(cameraGachaListPrefab , color,  rank);
		dialog.OnDestroyEvent += new Action(() => {
			sceneResult.gameObject.SetActive(true);
		});
	}
	
	void toBirth() {

		int colorCode = detectResult.colorCodeForBirth;
		int rank = detectResult.catRateStarCount - 1;
		int color = changeCameraColor(colorCode);

		// Always sent as 0.
		int colorImpossible = 0;
		NowLoading.setVisible(true);
#region webAPI(generateCatByCamera)
		Hashtable dbHash;
		dbHash = new Hashtable ();
		dbHash.Add ("cameraColor",color);
		dbHash.Add ("rank",rank);
		dbHash.Add ("uniqueID",SceneBase.UUID);
		dbHash.Add("colorImpossible",colorImpossible);
		// Birth.clearParam drops entries from any earlier request. Each returned cat is then
		// queued with a naming window callback: the last cat's window ends by reinitialising
		// camera data, and each other cat's window ends by moving to the birth scene.
		SceneBase.dbAccessor.loadStart ("doSelfCameraGasya", "CameraGacha", dbHash, (DBResult res) => {
			NowLoading.setVisible(false);
			Birth.clearParam();
			DBResult result = res.getNestResult("result");
			var catDataList = (System.Collections.Generic.List<object>)result["catData"];
			toSceneTakePhoto();

			DBResult dbVoice = result.getNestResult("voiceData");

			int count = 0;
			foreach(var i in catDataList)
			{
				var dict = (Dictionary<string, object>)i;
				int catID = int.Parse (dict["cat_id"].ToString());
				int charaID = int.Parse (dict["cat_chara_id"].ToString());
				var catColor = (CatColorConst)(int.Parse (dict["cat_color"].ToString()));
				var rarity = (RarityConst)(int.Parse (dict["cat_rarity"].ToString()));
				var catName = dict["cat_name"].ToString();
				// Every cat in the reply gets the same serif, taken from voiceData.
				string serif = dbVoice.getValue<string>("serif", null);
				int texNum = int.Parse(dict["TexNum"].ToString()); // テクスチャの種類
				int sizeType = int.Parse(dict["SizeType"].ToString()); // サイズタイプ
				int dressId = int.Parse(dict["dress_id"].ToString()); // 衣装
				string defaultCatName = dict["cat_name"].ToString();

				count++;
				// 最後
				if (count == catDataList.Count) {

					Birth.addParam(new DropStatus(catID,charaID,catColor,rarity,catName,serif,texNum,sizeType,dressId,true),(() =>{


						//名前入力画面
						GameObject newObject= Instantiate(userCatNameInputWindowPrefab) as GameObject;
						
						UserCatNameInputWindow userCatNameInputWindow = newObject.GetComponent<UserCatNameInputWindow>();
						userCatNameInputWindow.OnEnd = new Action(() => {
							LoadDataBase<CameraData>.Instance.cameraInit();
						});

						userCatNameInputWindow.CatId = catID;
						userCatNameInputWindow.DefaultCatName = defaultCatName;
					}));
				}
				else //最後の猫でなければ
				{
					Birth.addParam(new DropStatus(catID,charaID,catColor,rarity,catName,serif,texNum,sizeType,dressId,true),(() =>{

						//名前入力画面
						GameObject newObject= Instantiate(userCatNameInputWindowPrefab) as GameObject;
						
						UserCatNameInputWindow userCatNameInputWindow = newObject.GetComponent<UserCatNameInputWindow>();
						userCatNameInputWindow.OnEnd = new Action(() => {
							SceneBase.moveScene("birth");
						});
						userCatNameInputWindow.CatId = catID;
						userCatNameInputWindow.DefaultCatName = defaultCatName;
					}));
				}
			}
			//帰る1
			SceneBase.moveScene("birth");
			// After all cats are queued, the birth scene is requested once and this controller
			// destroys itself.
			Destroy (gameObject);
		} , true , false);
#endregion
	}
}
