/*
 * Scrolling list of the cats a camera draw can give. A caller spawns it through Instantiate with
 * a colour, a rank and filter flags. Start asks CameraGachaListData to build the list and then
 * creates a pool of 20 row objects. Every frame these rows are re-placed and re-filled from the
 * panel's clip offset, so 20 objects serve a list of any length. Cat icons come from a cache that
 * loads one image at a time.
 */
using UnityEngine;
using System.Collections.Generic;

// リストデータイメージセット用情報
public class CAMERA_GACHA_IMAGE_DATA{
	/// <summary>
	/// Cache entry for one cat icon. fLoad is true while its image is loading, and image stays null
	/// until then.
	/// </summary>
	public int cat_id;
	public Sprite image;
	public bool fLoad;
	
	public CAMERA_GACHA_IMAGE_DATA( int id, Sprite img = null, bool loadFlag = false ){
		cat_id = id;
		image = img;
		fLoad = loadFlag;
	}
}

public class cameraGachaListController : SingletonSceneLocalObject<cameraGachaListController>{
	public GameObject itemDataPrefab;
	public GameObject parentObj;
	public GameObject m_TitleObj;
	
	public UIScrollView scrollView;
	private UIPanel _scrollPanel; 
	
	private int _cameraColor;
	private int _cameraRank;
	private bool _onlySR;
	private bool _freeTime;
	private List<GameObject> _itemDataObj = new List<GameObject>();
	private int _poolObjMax = 20;
	
	private List<CAMERA_GACHA_IMAGE_DATA> _itemImageList = new List<CAMERA_GACHA_IMAGE_DATA>();

	/// <summary>
	/// The fields are set right after Instantiate, which has run Awake but not Start, so init in
	/// Start sees them.
	/// </summary>
	public static void Instantiate(GameObject prefab, int color, int rank, bool fOnlySR = false, bool freeTime = false){
		GameObject newGameObject = Object.Instantiate(prefab) as GameObject;
		if( newGameObject != null ){
			cameraGachaListController controller = newGameObject.GetComponent<cameraGachaListController>();
			if( controller != null ){
				controller._cameraColor = color;
				controller._cameraRank = rank;
				controller._onlySR = fOnlySR;
				controller._freeTime = freeTime;
			}
		}
	}
	
	void Awake () {
		InstanceCheckOnAwake();
	}
	
	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		if( _scrollPanel != null ){
			localRefresh( _scrollPanel.clipOffset );
		}
	}

	public void init(){
		// リストの作成
		Vector3 pos = transform.localPosition;
		// Reparenting keeps the world position, so the local position is saved and restored to
		// keep the prefab's placement.
		transform.parent = GameObject.Find("Panel").transform;
		transform.localScale = Vector3.one;
		transform.localPosition = pos;
		LoadDataBase<CameraGachaListData>.Instance.initCameraGachaList( _cameraColor, _cameraRank, () => {

			// オブジェクトの作成
			createItemObjList();
			
			localRefresh( Vector3.zero );
			
		}, _onlySR, _freeTime );

		// 必要情報の取得
		if( scrollView != null ){
			_scrollPanel = scrollView.gameObject.GetComponent<UIPanel>();
		}
	}
	
	/// <summary>
	/// Rows are 125 units apart, and the first row shown is -(offset.y + 400) / 125, clamped to 0.
	/// Near the end, the start is pulled back so the pool covers the last 20 rows. For example,
	/// with 25 cats and offset.y = -1650, the start is row 10, but only 15 rows remain, so the pool
	/// shows rows 5 to 24.
	/// </summary>
	private Vector3 localRefresh( Vector3 scrOffset ){
		Vector3 scrollPos = Vector3.zero;
		
		int aNum = LoadDataBase<CameraGachaListData>.Instance.count;
		int child = 0;
		float cDis = 125.0f;
		float cPos = -( scrOffset.y + 400.0f );
		if( cPos < 0.0f ){ cPos = 0.0f; }
		child = (int)( cPos / cDis );
		if( aNum - child < _poolObjMax ){
			cPos= ( aNum - _poolObjMax ) * cDis;
			if( cPos < 0.0f ){ cPos = 0.0f; }
		}
		foreach ( GameObject cObj in _itemDataObj ){
			child = (int)( cPos / cDis );
			
			// With fewer than 20 cats, pooled objects past the last row are hidden.
			if( child >= aNum ){
				cObj.SetActive( false );
			}else{
				cObj.transform.localPosition = new Vector3( 0.0f , -(child * cDis ), 0.0f );
				cameraGachaListItem listItem = cObj.GetComponent<cameraGachaListItem>();
				if( listItem != null ){
					listItem.setData( child );
				}
				cObj.SetActive( true );
			}
			cPos += cDis;
		}
		
		return scrollPos;
	}

	// リストオブジェクトの作成
	private void createItemObjList(){
		if( itemDataPrefab == null ){ return; }
		
		// 作成済みリストの破棄
		destroyItemObj();
		
		for( int i=0; i<_poolObjMax; i++ ){
			GameObject newObject = GameObject.Instantiate( itemDataPrefab ) as GameObject;
			newObject.transform.parent = parentObj.transform;
			newObject.transform.localPosition = Vector3.zero;
			newObject.transform.localScale = Vector3.one;
			_itemDataObj.Add ( newObject );
		}
	}
	
	public void destroyItemObj(){
		foreach ( GameObject cObj in _itemDataObj  ){
			if( cObj != null ){
				Object.DestroyObject ( cObj );
			}
		}
		_itemDataObj.Clear();
	}

	public void closeList(){
		destroyItemObj ();
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Returns the cached sprite. It returns null while that sprite loads, when it has not been
	/// requested, or while any other icon loads, since only one load runs at a time. Rows ask again
	/// on every refresh, so the icon simply appears on a later frame.
	/// </summary>
	public Sprite getItemImage( int imageId ){
		foreach (CAMERA_GACHA_IMAGE_DATA imageData in _itemImageList) {
			if( imageData.cat_id == imageId ){
				if( imageData.fLoad ){ return null; }
				return imageData.image;
			}
		}

		foreach (CAMERA_GACHA_IMAGE_DATA imageData in _itemImageList) {
			if( imageData.fLoad ){ return null; }
		}

		_itemImageList.Add( new CAMERA_GACHA_IMAGE_DATA( imageId, null, true ) );
		Util.getRewardSprite(sp => {
			// The loaded sprite goes to the entry of the id it was asked for, which waits as loading.
			// If none matches, a new entry is added under the requested id.
			bool fFind = false;
			foreach (CAMERA_GACHA_IMAGE_DATA imageData in _itemImageList) {
				if( imageData.cat_id == imageId ){
					imageData.image = sp;
					imageData.fLoad = false;
					fFind = true;
					break;
				}
			}
			if( !fFind ){
				_itemImageList.Add( new CAMERA_GACHA_IMAGE_DATA( imageId, sp, false ) );
			}
		}, (int)GiftData.GiftType.CAT, imageId, "s" );

		return null;
	}

	// スクロール画面内にあるか
	public bool IsInsideWindow( Vector3 pos ){

		// Needs _scrollPanel, which init sets only when scrollView is assigned. A point is inside
		// when x runs from offset.x to offset.x plus the clip width, and y runs from offset.y + 80
		// minus the clip height up to offset.y + 80.
		Vector4 window = _scrollPanel.baseClipRegion;
		Vector2 offset = _scrollPanel.clipOffset;


		float width = window.z;
		if( pos.x < offset.x ){
			return false;
		}
		if( pos.x > ( offset.x + width ) ){
			return false;
		}

		float height = window.w;

		Vector3 scroWindowPos = new Vector3( 0.0f, 80.0f, 0.0f );
		if( pos.y > ( offset.y + scroWindowPos.y ) ){
			return false;
		}

		if( pos.y < ( offset.y - height + scroWindowPos.y ) ){
			return false;
		}

		return true;
	}
}
