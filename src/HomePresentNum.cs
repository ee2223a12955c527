using UnityEngine;

public class HomePresentNum : MonoBehaviour {

    UI2DSprite sprite;

	// Use this for initialization
	protected void Start () {
        sprite = this.gameObject.GetComponent<UI2DSprite>();

	}
	
	// Update is called once per frame
	void Update () {
        sprite.enabled = !(LoadDataBase<UserData>.Instance.status.presentNum == 0);
	}
}
