using UnityEngine;

/// <summary>
/// 時間が経つと削除するエフェクト
/// </summary>
public class TimeDeleteEffect : MonoBehaviour {
	public float destroyTime = 0.5f; //制限時間。

    void Start() {
		//消す
		Destroy(gameObject, destroyTime);
		// ポジションを動かす
		transform.Translate(0, 0, 0);
    }

    void Update() {
    }
}
