/// <summary>
/// A scene type that adds nothing to what BaseScene provides.
/// </summary>
public class GameScene : BaseScene
{
}
