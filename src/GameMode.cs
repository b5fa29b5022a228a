/// <summary>
/// Two-value mode choice: Moves is explicitly 0, and Time follows as 1.
/// </summary>
public enum GameMode
{
	Moves = 0,
	Time
}
