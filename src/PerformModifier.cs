/// <summary>
/// A modifier to put on a character once a move is performed.
/// </summary>
public class PerformModifier
{
	public string InfoID;
	public int Duration;
	public int Stack;
	public string TriggerID;
}
