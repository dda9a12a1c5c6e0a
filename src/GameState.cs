/// <summary>
/// Three game modes: playing, game over and menu.
/// </summary>
public enum GameState
{
    Playing,
    GameOver,
    Menu
}
