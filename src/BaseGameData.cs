/// <summary>
/// Base of the game data classes that GlobalManager.TryGetGameData reads from data/GameData/.
/// </summary>
public class BaseGameData
{
}
