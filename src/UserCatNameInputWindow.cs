/*
 * First step of naming a cat: the typed name is checked, and on success a
 * UserCatNameInputConfirmWindow is spawned while this window hides itself. The confirm window's
 * OnNo shows this window again. OnEnd and OnYesName pass through to the confirm window, and
 * ClosePopup runs OnClose and destroys this window.
 */
using UnityEngine;
using System.Collections;

public class UserCatNameInputWindow : MonoBehaviour {
	public UIInput userCatName;

	public GameObject dialogPopupPrefab;
	public GameObject confirmPopupPrefab;
	public GameObject parentGameObject;

	public System.Action<string> OnYesName;

	private bool isDialog = false;
	private int catId;
	public int CatId{ set {catId = value;}}
	public string DefaultCatName{
		get{return userCatName.defaultText;}
		set{
			userCatName.defaultText = value;
			// Setting the default also fills the input, so an untouched field equals the default
			// and passes the check without a server call.
			userCatName.value = value;	
		}
	}

	public System.Action OnEnd = ()=>{};
	public System.Action OnClose = ()=>{};

	void Start(){
		if( parentGameObject == null ){
			transform.parent = GameObject.Find("Panel").transform;
		}else{
			transform.parent = parentGameObject.transform;
		}
		transform.localScale = Vector3.one;
	}

	public void ToWindowCheckInputUserCatName(){
		// isDialog blocks a second check while a confirm window or error dialog is open. It is
		// cleared when the confirm window's OnNo runs or when the error dialog is agreed to.
		if(!isDialog){
			CheckInputUserCatName( userCatName.value, (bool success, string message) => {
				if( success ){
					GameObject window = Object.Instantiate( confirmPopupPrefab ) as GameObject;
					UserCatNameInputConfirmWindow confirmWindow = window.GetComponent<UserCatNameInputConfirmWindow>();
					confirmWindow.CatId = catId;
					confirmWindow.UserCatName = userCatName.value;
					confirmWindow.OnYes = OnEnd;
					confirmWindow.OnYesName = OnYesName;
					confirmWindow.OnNo = ()=>{
						this.gameObject.SetActive(true);
						isDialog = false;
					};
	
					// 親ウィンドウを消す
					this.gameObject.SetActive(false);

				}else{
					// ダイアログ表示
					LiliyaAnnounceDialog liliyaDialog =  LiliyaAnnounceDialog.Popup(dialogPopupPrefab, "名前をつけるにゃ",  message , DialogPopup.Type.OK , LiliyaAnnounceDialog.LiliyaPose.Sad);
					liliyaDialog.OnAgreeEvent += ()=>{
						isDialog = false;
					};
				}
				isDialog = true;
			});
		}
	}

	private void CheckInputUserCatName( string userCatName, System.Action<bool, string> callback ){
		// An empty name falls back to the default name and is accepted locally, so the confirm
		// window shows the default.
		if( userCatName.Length <= 0 ){
			this.userCatName.value = this.userCatName.defaultText;
			callback( true, string.Empty );

		}else if( string.Equals( this.userCatName.defaultText, userCatName ) ){
			callback( true, string.Empty);

		}else{
            // Any other name is validated by the server. A missing success flag counts as failure,
            // and the detail text becomes the message in the error dialog.
            NowLoading.setVisible(true);
    		Hashtable param = new Hashtable(){ { "uniqueID",SceneBase.UUID }, { "name", userCatName } };

    		SceneBase.dbAccessor.loadStart ("validate", "Index", param, (DBResult res) => {
    			bool resultBool = res.getNestResult("result").getValue<bool>( "success" , false );
    			string resultDetailString = res.getNestResult("result").getValue<string>( "detail" , null );
                NowLoading.setVisible(false);
    			callback(resultBool, resultDetailString);
    		}, true, false);
		}
	}

	public void ClosePopup(){
		OnClose();
		Object.Destroy(this.gameObject);
	}
}
