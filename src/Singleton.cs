/// <summary>
/// Holds one shared instance of T, created eagerly through its parameterless constructor.
/// </summary>
public class Singleton<T> where T : class, new()
{
	public static readonly T Instance = new T();
}
