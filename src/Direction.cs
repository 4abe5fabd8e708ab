/// <summary>
/// Four directions listed clockwise, starting from Up.
/// </summary>
public enum Direction
{
	Up,
	Right,
	Down,
	Left,
}
