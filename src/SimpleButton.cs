using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 簡易ボタンClass
/// </summary>
public class SimpleButton : ButtonBase
{
	#region Inspectorにて設定するパラメータ
	/// <summary>
	/// クリック時のSE
	/// </summary>
	public SEConst clickSe;
	
	/// <summary>
	/// Unityで指定されている"Main Camera"("MainCamera"ではない)が
	/// ColliderのRaycastを行うかどうか
	/// </summary>
    public bool useUnityAssignedMainCamera;
	
	/// <summary>
	/// PressEffectがあるかどうか（trueだとあり、falseだとなし）
	/// </summary>
	public bool pressScaling = true;
	
	/// <summary>
	/// クリック時のコールバック
	/// </summary>
	public UnityEvent onClickEvent;

	#endregion
	
	#region member
	/// <summary>
	/// ボタンが有効かどうか
	/// </summary>
	private bool _enableButton = true;
	#endregion
	
	#region property
	/// <summary>
	/// ボタンの有効状態
	/// </summary>
	public virtual bool EnableButton
	{
		get
		{
			return _enableButton;
		}
		
		set
		{
			_enableButton = value;
			_scaleFlg = _enableButton ? pressScaling : false;
		}
	}
	#endregion

	#region method
	/// <summary>
	/// 初期化処理
	/// StartはMonoBehaviorからinherit
	/// </summary>
	protected override void Start()
	{
		base.Start();
		
		_scaleFlg = _enableButton ? pressScaling : false;
		if (useUnityAssignedMainCamera)
		{
			_camera = Camera.main;
		}
	}
	
	/// <summary>
	///  押したらSEならしてdelegate実行するやつ
	/// 基準はButtonBaseから
	/// </summary>
	protected override void exec()
	{
		if(!EnableButton)
		{
			// ローカルのみ"Model"なしのDialogPopUpで、
			// OKやCANCELを押して、ポップアップが消えるまで押させない制御を実現している。
			return;
		}
		
		base.exec();
		
		if(clickSe != SEConst.SE_NONE)
		{
			UtilSound.playVolumeSE(clickSe);
		}

		onClickEvent.Invoke();
	}
	#endregion
}
