/*
 * Shows a line of text in a label under the shared NGUI panel and notifies listeners when the
 * window is closed.
 */
using UnityEngine;

public class TextWindow : MonoBehaviour {
	public UILabel label;					//テクストラベル
	private string _text;
	private float  _time;					//消える時間
	
	public event System.Action OnClose;		//Closeのコールがきたら呼ばれるコール
	
	public void setVal(string text, float time){
		_text = text;
		_time = time;
	}
	
	/// <summary>
	/// Text and time are stored before Start runs, so Start can fill the label from them.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, Vector3 pos, string text, float time){
		GameObject gameObject = UnityEngine.Object.Instantiate (prefab, pos, Quaternion.identity)as GameObject;
		TextWindow script = gameObject.GetComponent<TextWindow>();
		script.setVal(text, time);
		return gameObject;
	}

    void Start() {
		transform.SetParent(SceneBase.NGUIPanel.transform);
		transform.localScale = Vector3.one;
		
		//改行対応
		_text = _text.Replace("\\n", "\n");
		label.text = _text;
    }

    void Update() {
    }
	
	//テクストがなくなる
	public void windowClose(){
		// Destroy takes effect at the end of the frame, so OnClose handlers still run against a
		// live object.
		Destroy(gameObject);
		if(OnClose != null){
			OnClose();
		}
    }
}
