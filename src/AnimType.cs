/// <summary>
/// StartLogAnim's play modes, plus four directions valued 0 to 270 in steps of 90.
/// </summary>
public enum AnimType
{
	Continuity,
	Loop
}

public enum Dir
{
	Up = 0,
	Left = 90,
	Down = 180,
	Right = 270
}
