/// <summary>
/// Names the game mode; its only value is CareerMode.
/// </summary>
public enum GameMode
{
    CareerMode
}
