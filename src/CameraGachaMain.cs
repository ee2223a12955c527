/*
 * Draw screen scene: Awake spawns the draw screen and header labels, and Start spawns the banners
 * and the instant shop. Opening the shop hides the labels and banners and keeps the caller's
 * cancel callback. The shop can then call back either to close, which restores them and runs that
 * callback, or to reload the draw data.
 */
using UnityEngine;

public class CameraGachaMain : SceneBase {
	public GameObject cameraGachaPrefab;
	public GameObject cameraGachaLabelPrefab;
	public GameObject cameraGachaInstantShopPrefab;
	public GameObject bannerPrefab;
	public GameObject bannerManagerPrefab;
	private UrlBannerManager bannerManager;

	private GameObject _labelGameObject;
	private GameObject _bannerGameObject;
	private GameObject _shopGameObject;

	private VoidCallback _canselShopCallBack;
	
	protected override void Awake() {
		// for substance set
		base.Awake();
		
		Instantiate(cameraGachaPrefab);
		_labelGameObject = Object.Instantiate( cameraGachaLabelPrefab ) as GameObject;
	}
	
	// Use this for initialization
	void Start () {
		setupBanner();

		// ショップ
		_shopGameObject = Object.Instantiate( cameraGachaInstantShopPrefab ) as GameObject;
		// toShop uses this object, so it must not be called before Start has run.
		_shopGameObject.transform.parent = GameObject.Find("Panel").transform;
		_shopGameObject.transform.localScale = new Vector3(1.0f, 1.0f );
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void setupBanner(){  
		// Banners are built only when CameraGachaData has a banner list. Otherwise
		// _bannerGameObject stays null and the show and hide steps skip it.
		if(LoadDataBase<CameraGachaData>.Instance.bannerDataList != null){
			// banner
			GameObject bannerManagerGameObject = Instantiate(bannerManagerPrefab) as GameObject;
			bannerManagerGameObject.transform.parent = GameObject.Find("Panel").transform;
			bannerManagerGameObject.transform.localPosition = new Vector3(-300f, 580f, 0f);
			bannerManagerGameObject.transform.localScale = bannerManagerPrefab.transform.localScale;
			bannerManager = bannerManagerGameObject.GetComponent<UrlBannerManager>();

			foreach(BannerData bannerData in LoadDataBase<CameraGachaData>.Instance.bannerDataList){
				// Each banner keeps its prefab's local position and scale under the manager, which
				// collects them through AddBanner.
				GameObject singleBannerGameObject = Instantiate(bannerPrefab) as GameObject;
				singleBannerGameObject.transform.parent = bannerManagerGameObject.transform;
				singleBannerGameObject.transform.localPosition = bannerPrefab.transform.localPosition;
				singleBannerGameObject.transform.localScale = bannerPrefab.transform.localScale;

				UrlBanner urlBanner = singleBannerGameObject.GetComponent<UrlBanner>();
				urlBanner.SetParam(bannerData);

				bannerManager.AddBanner(urlBanner);
			}
			_bannerGameObject = bannerManagerGameObject;
		}
	}

	// ショップの表示を開く
	public void toShop( VoidCallback canselFunc ){
		_labelGameObject.SetActive( false );
		if( _bannerGameObject != null ){
			_bannerGameObject.SetActive( false );
		}
		_canselShopCallBack = canselFunc;
		
		// カメラガチャ用のショップの呼び出し
		CameraGachaOpenShop cameraGachaOpenShop = _shopGameObject.GetComponent<CameraGachaOpenShop>();
		cameraGachaOpenShop.openShop( closeShop, reloadCameraGacha );
	}

	// ショップを閉じる
	public void closeShop(){
		_labelGameObject.SetActive( true );
		if( _bannerGameObject != null ){
			_bannerGameObject.SetActive( true );
		}

		// For ButtonCameraGachaOne, this callback hides its mask and frees the button again.
		if( _canselShopCallBack != null ){
			// ショップを呼んだ呼び出し元へ
			_canselShopCallBack();
		}
	}

	// カメラガチャデータを再読み込み
	public void reloadCameraGacha(){
		// カメラガチャの再取得
		LoadDataBase<CameraGachaData>.Instance.cameraGachaInit();
	}
}
