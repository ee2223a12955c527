/*
 * Plays a sound effect when the UIButton on the same object is clicked. Awake adds playSound to
 * the button's onClick. Each click looks up the current type in a shared table, so a type changed
 * after Awake still takes effect.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// UIButtonにつけることでタップ時にSEを鳴らす
/// MonoBehaviourは前回のスクリプト内容を引き継いで参照されたりするので、
/// 汎用スクリプトではあるがButton.csから継承しなかった
/// </summary>
public class UIButtonSound : MonoBehaviour
{
	/// <summary>
	/// 各インスペクタからSEの設定をできるようにするためのタイプ
	/// </summary>
	public enum Type {
		SHORT,
		LONG,
		WINDOW,
		BACK,
		SHUTTER
	};

	/// <summary>
	/// インスペクタから押した時のSEを設定する
	/// </summary>
	public Type type;

	/// <summary>
	/// 押した時に鳴らすSEを種類別に管理
	/// </summary>
	private static IDictionary<Type, SEConst> senames = new Dictionary<Type, SEConst>()
	{
		{ Type.SHORT, SEConst.SE_BUTTON_SHORT },
		{ Type.LONG, SEConst.SE_BUTTON_LONG },
		{ Type.WINDOW, SEConst.SE_OPEN_WINDOW },
		{ Type.BACK, SEConst.SE_BUTTON_CANCEL },
		{ Type.SHUTTER, SEConst.SE_CAM_SHUTTER },
	};
	
	/// <summary>
	/// デバッグ用に現在鳴らす設定になっているSEIDを取得
	/// </summary>
	public SEConst dbg_SEConst{ get { return senames[type]; } }

	void Awake()
	{
		UIButton button = GetComponent<UIButton>();
		EventDelegate.Add(button.onClick, playSound);
	}
	
	void playSound()
	{
		UtilSound.playVolumeSE(senames[type]);
	}
}
