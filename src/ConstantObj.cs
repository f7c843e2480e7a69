/// <summary>
/// Names shared across the game.
/// </summary>
public static class ConstantObj
{
	public const string SceneMenu = "Menu";
	public const string SceneGame = "Game";
}
