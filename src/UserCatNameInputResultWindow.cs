/*
 * Cat-name result popup. It attaches itself under parentGameObject, or under the object named
 * "Panel" when none is set, and loads the cat image for catId. On Close it hands the shown name to
 * OnYesName or, if that is null, runs OnYes.
 */
using UnityEngine;

public class UserCatNameInputResultWindow : MonoBehaviour {
	private int catId = 1;
	public int CatId{ set {catId = value;}}
	public UILabel userCatName;
	public string UserCatName{set{userCatName.text =  value;}}
	public UI2DSprite catImage;

	public System.Action<string> OnYesName;
	public System.Action OnYes = ()=>{};

	public GameObject parentGameObject;
	// Use this for initialization
	void Start () {
		if( parentGameObject == null ){
			transform.parent = GameObject.Find("Panel").transform;
		}else{
			transform.parent = parentGameObject.transform;
		}
		transform.localScale = Vector3.one;
		Util.getRewardSprite(sp => {
			  catImage.sprite2D = sp;
		}, (int)GiftData.GiftType.CAT, catId, "s");
	}

	public void Close(){
		if( OnYesName != null ){
			OnYesName( userCatName.text );
		}else{
			OnYes();
		}
	}
	
}
