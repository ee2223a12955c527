using UnityEngine;

/// <summary>
/// ボタンの基底クラス
/// 毎フレーム自身のColliderへのタップを判定し、指が離れたらexecを実行する
/// </summary>
public class ButtonBase : MonoBehaviour
{
	/// <summary>
	/// 押下状態が変わった時のコールバック
	/// </summary>
	public delegate void ChangeCallback(GameObject obj);

	/// <summary>
	/// 押された時
	/// </summary>
	public ChangeCallback changeOnCallback;

	/// <summary>
	/// 離された時
	/// </summary>
	public ChangeCallback changeOffCallback;

	/// <summary>
	/// 押下時の拡大率
	/// </summary>
	private const float PRESS_SCALE = 0.9f;

	/// <summary>
	/// 実行中フラグ（trueの間はタップを受け付けない）
	/// </summary>
	protected bool _execFlg = false;

	/// <summary>
	/// 押下中に縮めるかどうか
	/// </summary>
	protected bool _scaleFlg = false;

	/// <summary>
	/// 判定に使うカメラ（指定がなければNGUIのカメラ）
	/// </summary>
	protected Camera _camera;

	/// <summary>
	/// 判定するレイヤー
	/// </summary>
	protected int _layerMask;

	/// <summary>
	/// 押下中かどうか
	/// </summary>
	private bool _pressFlg = false;

	/// <summary>
	/// 押下前の大きさ（縮めている間だけ使う）
	/// </summary>
	private Vector3 _defaultScale;

	/// <summary>
	/// 縮めているかどうか
	/// </summary>
	private bool _scaledFlg = false;

	protected virtual void Awake()
	{
		_layerMask = 1 << gameObject.layer;
	}

	protected virtual void Start()
	{
		_camera = SceneBase.NGUICamera;
	}

	protected virtual void Update()
	{
		// NGUIのカメラはloadシーンの読み込み後に決まる
		if (_camera == null)
		{
			_camera = SceneBase.NGUICamera;
		}

		if (_camera != null)
		{
			hitTest();
		}
	}

	/// <summary>
	/// タップ判定。押されている間は押下状態にし、その上で指が離れたら実行する
	/// </summary>
	protected virtual void hitTest()
	{
		if (_execFlg)
		{
			setPress(false);
			return;
		}

		if (Util.tapTest(_camera, collider, false, _layerMask) == 1)
		{
			setPress(true);
			return;
		}

		if (_pressFlg)
		{
			setPress(false);

			// ボタンの上で指が離れた時だけ実行（外へずらしてから離した時は実行しない）
			if (Util.tapTest(_camera, collider, true, _layerMask) == 1)
			{
				exec();
			}
		}
	}

	/// <summary>
	/// ボタンが押された時の処理。押下状態を戻す
	/// </summary>
	protected virtual void exec()
	{
		setPress(false);
	}

	/// <summary>
	/// 押下状態の切り替え
	/// </summary>
	private void setPress(bool press)
	{
		if (_pressFlg == press)
		{
			return;
		}
		_pressFlg = press;

		if (press && _scaleFlg)
		{
			_defaultScale = transform.localScale;
			transform.localScale = _defaultScale * PRESS_SCALE;
			_scaledFlg = true;
		}
		else if (!press && _scaledFlg)
		{
			transform.localScale = _defaultScale;
			_scaledFlg = false;
		}

		ChangeCallback callback = press ? changeOnCallback : changeOffCallback;
		if (callback != null)
		{
			callback(gameObject);
		}
	}
}
