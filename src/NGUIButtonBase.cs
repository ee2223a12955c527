using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUIのボタン用親クラス
/// </summary>
public class NGUIButtonBase : ButtonBase
{
	/// <summary>
	/// クリックされた時のイベント
	/// </summary>
	public List<EventDelegate> onClick;
	
	/// <summary>
	/// 鳴らすSE
	/// </summary>
	public SEConst seConst;

	/// <summary>
	/// ボタンActive
	/// </summary>
	public Sprite normalSprite2D;
	
	/// <summary>
	/// ボタンDisabled
	/// </summary>
	public Sprite disabledSprite2D;


	// Update is called once per frame
	protected override void Update ()
	{
		base.Update (); // ButtonBaseのUpdateを呼ぶ
	}
	
	/// <summary>
	/// ボタン押下後にSEを鳴らしてコールバック処理を実行し、フラグ処理をリセットする
	/// </summary>
	protected override void exec ()
	{
		_execFlg = true;
		if(seConst != SEConst.SE_NONE) UtilSound.playVolumeSE(seConst);
		
		EventDelegate.Execute(onClick);
		Invoke ("restoreExecFlag", 0.1f);
	}
	
	/// <summary>
	/// 実行フラグをrestoreする
	/// </summary>
	void restoreExecFlag()
	{
		_execFlg = false;
	}
	
	/// <summary>
	/// ボタンのEnabledを切り替えて見た目も切り替わるようにする。
	/// </summary>
	public bool isEnabled {
		get { return enabled; }
		set {
			if (normalSprite2D == null || disabledSprite2D == null){
				Debug.LogWarning("normalSprite or disabledSprite not set.");
				return;
			}
			GetComponent<UI2DSprite>().sprite2D = value ? normalSprite2D : disabledSprite2D;
			enabled = value;
		}
	}
}
