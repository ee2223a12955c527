using System;
using UnityEngine;

/// <summary>
/// オプション画面のスライダー
/// </summary>
public class OptionSoundSlider : MonoBehaviour
{
	public UISlider uiSlider; // スライダーのコンポーネント

	/// <summary>
	///  自身の値がセットされた時の処理
	/// </summary>
	public float Value {
		set {
			uiSlider.value = value;
		}
		get {
			return uiSlider.value;
		}
	}
	
	// 値が変更され、ドラッグを終了した時のコールバック
	public event Action OnDragFinished;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Start () {
		// onDragFinishedならコールバック処理
		uiSlider.onDragFinished += new UIProgressBar.OnDragFinished(()=>{
			if (OnDragFinished != null) {
				OnDragFinished();
			}
		});
	}
}
