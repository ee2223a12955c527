/// <summary>
/// 読み込んだサーバーデータの保持クラス。型ごとにひとつのInstance
/// </summary>
public class LoadDataBase<T> : Singleton<T> where T : class, new()
{
}
