/// <summary>
/// Player map states: Idle is 0 and Teleporting is 1.
/// </summary>
public enum MapPlayerState
{
	Idle,
	Teleporting,
}
