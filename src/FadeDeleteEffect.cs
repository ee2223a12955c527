/*
 * Destroys its object after deleteTime seconds and meanwhile lowers the alpha of the child "pic"
 * every frame.
 */
using UnityEngine;

/// <summary>
/// 指定した時間が過ぎると透明になって、削除の。
/// </summary>
public class FadeDeleteEffect : MonoBehaviour {
	public float deleteTime = 0.5f;
	public int   alphaPer   = 10;
	Transform    pic;

    void Start() {
		//消す
		Destroy(gameObject, deleteTime);
		// ポジションを動かす
		transform.Translate(0, 0, 0);
		//子供
		pic = transform.FindChild("pic");
    }

    void Update() {
		// Alpha drops by deltaTime/alphaPer per frame. With alphaPer 10 that is 0.1 per second.
		pic.renderer.material.color = new Color(pic.renderer.material.color.r,
												pic.renderer.material.color.g,
												pic.renderer.material.color.b,
												pic.renderer.material.color.a-(Time.deltaTime/alphaPer)
												);
    }
}
