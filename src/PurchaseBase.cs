/// <summary>
/// 課金処理の基底クラス
/// 決済と消費の結果は PurchaseState / ConsumeState に入り、呼び出し側が Busy の間待つ
/// </summary>
public abstract class PurchaseBase
{
	/// <summary>
	/// 処理の状態
	/// </summary>
	public enum State
	{
		None,		// 何もしていない
		Busy,		// 処理中
		Success,	// 成功
		Cancel,		// キャンセル
		Error,		// エラー
	}

	/// <summary>
	/// 決済の状態
	/// </summary>
	public State PurchaseState { get; protected set; }

	/// <summary>
	/// 消費の状態
	/// </summary>
	public State ConsumeState { get; protected set; }

	/// <summary>
	/// 決済成功時のレシート（購入情報のJSON）
	/// </summary>
	public string Receipt { get; protected set; }

	/// <summary>
	/// 決済成功時のレシートの署名
	/// </summary>
	public string TransactionID { get; protected set; }

	/// <summary>
	/// ショップのアイテムIDからストアの商品IDを作る
	/// </summary>
	public static string getShopIDName(int itemId)
	{
		return "shop_item_" + itemId;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public abstract void Initialize();

	/// <summary>
	/// 販売する商品の情報をストアに要求する
	/// </summary>
	public abstract void RequestProductData(string[] productIds);

	/// <summary>
	/// 決済を開始する
	/// </summary>
	public abstract void PurchaseProduct(string productId, string payload);

	/// <summary>
	/// 購入済みの商品を消費する
	/// </summary>
	public abstract void ConsumeProduct(string productId);

	/// <summary>
	/// 終了処理
	/// </summary>
	public abstract void Release();
}
