/*
 * One recycled row of the cat list. setData fills it with the cat at a given index of
 * CameraGachaListData's catDataList, showing its name, icon and one rarity mark. pushItem runs
 * OnPushItem.
 */
using UnityEngine;

public class cameraGachaListItem : ButtonBase {
	public CAMERA_GACHA_LIST_ITEM_DATA m_CameraGachaListItemData;
	public GameObject m_rarityObj_N;
	public GameObject m_rarityObj_R;
	public GameObject m_rarityObj_SR;

	private UILabel _nameLabel;
	private Transform _iconObj;

	public System.Action OnPushItem = ()=>{};

	protected override void Awake(){
		base.Awake();
		// Expects child objects named "name" and "catPic". Passing -1 turns all three rarity marks
		// off when it matches none of the cases.
		_nameLabel = base.gameObject.transform.Find("name").gameObject.GetComponent<UILabel>();
		_iconObj = base.gameObject.transform.Find("catPic");
		setRarityMark(-1);
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	//ジャンプ先の取得と設定
	public void pushItem(){
		// アイテムをタッチ
		OnPushItem();
	}

	public void setData( int index ){
		// イメージの取得
		m_CameraGachaListItemData = LoadDataBase<CameraGachaListData>.Instance.catDataList[index];
		setImage( m_CameraGachaListItemData.cat_data.cat_id );
		_nameLabel.text = m_CameraGachaListItemData.cat_data.name;

		setRarityMark( m_CameraGachaListItemData.cat_data.rarity );
	}

	public void setImage( int id ){
		if( id <= 0 ){ return; }
		
		// アイコンを張る
		if( _iconObj != null ){
			UI2DSprite iconSprite = _iconObj.gameObject.GetComponent<UI2DSprite>();
			if( iconSprite != null ){
				if( id > 0 ){
					// The controller returns null until the icon has loaded. Because localRefresh
					// calls setData every frame, the sprite fills in on a later frame.
					iconSprite.sprite2D = cameraGachaListController.Instance.getItemImage( id );
				}else{
					iconSprite.sprite2D = null;
				}
			}
			_iconObj.gameObject.SetActive(true);
		}
	}

	public void setRarityMark( int no ){
		// レアリティマークを表示する
		m_rarityObj_N.SetActive(false);
		m_rarityObj_R.SetActive(false);
		m_rarityObj_SR.SetActive(false);
		// All marks were cleared above, so a value matching no case leaves none shown.
		switch (no) {
			case (int)RarityConst.RARITY_N:{
				m_rarityObj_N.SetActive(true);
				break;
			}
			case (int)RarityConst.RARITY_R:{
				m_rarityObj_R.SetActive(true);
				break;
			}
			case (int)RarityConst.RARITY_SR:{
				m_rarityObj_SR.SetActive(true);
				break;
			}
		}
	}
}
