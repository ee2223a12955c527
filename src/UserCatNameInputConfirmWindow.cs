/*
 * Final confirm step for naming a cat. It sends the chosen name with catId to the server and, once
 * the server has saved it, shows the cat icon result dialog, whose agree button runs OnYes. Exit
 * (also taken when the server does not save the name) instead runs OnNo, which the input window
 * uses to show itself again, and then destroys this window.
 */
using UnityEngine;
using System.Collections;

public class UserCatNameInputConfirmWindow : MonoBehaviour {
	public System.Action OnYes = ()=>{};
	public System.Action OnNo = ()=>{};
	private bool isDialog = false;
	private int catId;
	public int CatId{ set {catId = value;}}
	public UILabel userCatName;
	public string UserCatName{set{userCatName.text =  value;}}

	public System.Action<string> OnYesName;

	public GameObject resultWindowPrefab;

	public void Exit(){
		OnNo();
		Object.Destroy(this.gameObject);
	}

	public void ToWindowSendInputUserCatName(){
		// isDialog becomes true once the result dialog is up, so further taps send nothing.
		if( !isDialog ){
			SendInputUserCatName( userCatName.text , (bool success)=>{
				if( !success ){
					Exit();
					return;
				}
				// 結果表示(CatIconDialog)
				CatIconDialog catIconDialog =  CatIconDialog.Popup(resultWindowPrefab, catId, "名前をつけたにゃ", userCatName.text, DialogPopup.Type.OK );
				catIconDialog.OnAgreeEvent += OnYes;
                   this.gameObject.SetActive(false);
                   isDialog = true;
			});
		}
	}

	private void SendInputUserCatName( string userCatName, System.Action<bool> callback ){
		NowLoading.setVisible( true );
		Hashtable param = new Hashtable(){ { "uniqueID",SceneBase.UUID }, { "catId", catId }, {"userCatName", userCatName} };

		SceneBase.dbAccessor.loadStart ("sendUserCatName", "CameraLot", param, (DBResult res) => {
			bool resultBool = res.getNestResult("result").getValue<bool>( "success" , false );
			NowLoading.setVisible(false);
			callback(resultBool);
		}, true, false);
	}
}
