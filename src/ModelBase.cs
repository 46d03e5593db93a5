/// <summary>
/// Base of the game's models: a named singleton that can pack its game data.
/// </summary>
public class ModelBase<T> : SingletonMonoBehaviour<T> where T : ModelBase<T>
{
	protected string mName;

	public virtual void PackGameData()
	{
	}
}
