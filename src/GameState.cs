/// <summary>
/// Game state values: none, or the main menu.
/// </summary>
public enum GameState
{
	None,
	MainMenu
}
