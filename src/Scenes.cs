/// <summary>
/// The names of the scenes that the game loads.
/// </summary>
public static class Scenes {
	public const string levelsScene = "Levels";
	public const string gameScene = "Game";
}
