/// <summary>
/// Where DataManager reads and writes: the game data folder, a local or workshop mod, or a save.
/// </summary>
public enum DataType
{
	Game,
	Local,
	Workshop,
	User,
}
