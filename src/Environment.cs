/// <summary>
/// 接続先の設定。サーバーのURLは設定(環境変数 GAME_SERVER_URL)から読み、無ければループバック
/// </summary>
public static class Environment
{
	/// <summary>
	/// ゲームサーバーのURL(末尾の/なし)
	/// </summary>
	public static readonly string SERVER_URL = readServerURL();

	/// <summary>
	/// Webリソース(バナー・お知らせ画像)のURL(末尾の/なし。呼び出し側が"/"を付ける)
	/// </summary>
	public static readonly string HTML_RESOURCE_URL = SERVER_URL + "/resource";

	/// <summary>
	/// アセットバンドルのURL
	/// </summary>
	public static readonly string ASSET_BUNDLE_URL = SERVER_URL + "/assetbundle/";

	/// <summary>
	/// Runs once, when the static fields are initialised, so the URL stays fixed while the app
	/// runs.
	/// </summary>
	private static string readServerURL()
	{
		string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = "http://127.0.0.1:5080";
		}
		return url.TrimEnd('/');
	}
}
