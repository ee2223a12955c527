/// <summary>
/// Concrete SceneBase with nothing added, for use where a non-abstract scene component is needed.
/// </summary>
public class SceneBaseExtended : SceneBase
{
}
