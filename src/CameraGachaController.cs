/*
 * Scene-local singleton that turns a draw reply into birth-scene parameters and forwards shop
 * requests to CameraGachaMain. toBirth clears Birth's parameters and adds one DropStatus per cat
 * in result.catData. Each DropStatus carries a callback that opens a name input window prefilled
 * with that cat's id and name. It then moves to the birth scene and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraGachaController : SingletonSceneLocalObject<CameraGachaController> {
	public CameraGachaMain m_CameraGachaMain;
	public GameObject userCatNameInputWindowPrefab;

	// チュートリアル用
	public GameObject tutorialPrefab;
	
	void Awake () {
		InstanceCheckOnAwake();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	// save & go
	public void toBirth(DBResult res){
		NowLoading.setVisible( false );

		Birth.clearParam();
		DBResult data = res.getNestResult( "result" );
		List<object> catDataList = (List<object>)data ["catData"];

		int i = 0;

		// パラメータを保存
		foreach( Dictionary<string,object> item in catDataList ){
			// Each field is read as text and parsed, so a missing key or a non-integer value
			// throws and stops the scene change.
			int catID =	int.Parse( item ["cat_id"].ToString() );
			int charaID =	int.Parse( item ["cat_chara_id"].ToString() );
			CatColorConst color =	(CatColorConst)(int.Parse( item ["cat_color"].ToString() ));
			RarityConst rarity =	(RarityConst)(int.Parse( item ["cat_rarity"].ToString() ));
			string name = item ["cat_name"].ToString();
			string comment = item ["cat_comment"].ToString();
			string defaultCatName =	item ["cat_name"].ToString();
			int texNum =	int.Parse( item ["TexNum"].ToString() );
			int sizeType =	int.Parse( item ["SizeType"].ToString() );
			int dressId = int.Parse( item["dress_id"].ToString() );
			
			i++;
			// Only the last cat's naming reloads the camera-draw data when finished; for earlier
			// cats, finishing moves to the birth scene again. With three cats, cats one and two
			// move to birth and cat three reloads. catID and defaultCatName are loop-body locals,
			// so each callback keeps its own cat.
			if( i == catDataList.Count ){
				
				Birth.addParam( new DropStatus( catID, charaID, color, rarity, name, comment, texNum, sizeType, dressId, true ), () => {
					GameObject nameInputWindow = Object.Instantiate( userCatNameInputWindowPrefab ) as GameObject;
					UserCatNameInputWindow inputWindow = nameInputWindow.GetComponent<UserCatNameInputWindow>();
					inputWindow.OnEnd = () =>{
						
						LoadDataBase<CameraGachaData>.Instance.cameraGachaInit();
					};
					inputWindow.CatId = catID;
					inputWindow.DefaultCatName = defaultCatName;
				} );

			}else{
				Birth.addParam( new DropStatus( catID, charaID, color, rarity, name, comment, texNum, sizeType, dressId, true ), () => {
					GameObject nameInputWindow = Object.Instantiate( userCatNameInputWindowPrefab ) as GameObject;
					UserCatNameInputWindow inputWindow = nameInputWindow.GetComponent<UserCatNameInputWindow>();
					inputWindow.OnEnd = () =>{
						
						SceneBase.moveScene("birth");
					};
					inputWindow.CatId = catID;
					inputWindow.DefaultCatName = defaultCatName;
				} );
			}
		}


		// 撮影シーンへ進む
		SceneBase.moveScene ("birth");
		Object.Destroy(gameObject);
	}
	
	// ショップの呼び出し
	public void toShop( VoidCallback canselFunc ){
		m_CameraGachaMain.toShop( canselFunc );
	}
}
