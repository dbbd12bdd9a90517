/// <summary>
/// Each value is also the scene index the game passes for that placeholder.
/// </summary>
public enum PlaceholderName
{
		None = -1,
		Default = 0,
		MainMenu = 1,
		GamePlay = 2,
		Pause = 3,
		RewardedVideo = 4,
		LevelSelection = 5,
}
