/// <summary>
/// Base of the game's models: a named singleton that can pack its game data.
/// </summary>
public class ModelBase<T> : SingletonMonoBehaviour<T> where T : ModelBase<T>
{
	protected string mName;

	public virtual void PackGameData()
	{
	}

	/// <summary>
	/// A new game's state when path is null (read from the game data file newGameData when one is
	/// named, else empty), else the save's; a save that can't be read sets
	/// GlobalManager.VerificationFailed and gives null.
	/// </summary>
	protected TData LoadUserData<TData>(string path, string newGameData = null) where TData : class, new()
	{
		var dataManager = Singleton<DataManager>.Instance;
		if (path == null)
			return (newGameData != null ? dataManager.Load<TData>(newGameData, DataType.Game) : null) ?? new TData();
		var data = dataManager.Load<TData>(mName, DataType.User, path);
		if (data == null)
			GlobalManager.VerificationFailed = true;
		return data;
	}

	protected void SaveUserData(string path, object data)
	{
		Singleton<DataManager>.Instance.Save(mName, data, DataType.User, path);
	}
}
