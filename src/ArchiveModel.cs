using System.Collections.Generic;

/// <summary>
/// The records of the games played, and the one being played.
/// </summary>
public class ArchiveModel : ModelBase<ArchiveModel>, IModel
{
	/// <summary>
	/// The fixes of old records, oldest first; a new record needs none up to the last.
	/// </summary>
	public int[] ArchiveDataFixIDs = new int[] { 0 };

	public Dictionary<long, ArchiveData> ArchiveDataMap = new Dictionary<long, ArchiveData>();

	private ArchiveData mCurArchiveData;

	void IModel.InitModel(ILogService logService)
	{
		mName = "Archive";
	}

	void IModel.LoadGameData()
	{
		if (SingletonMonoBehaviour<GlobalManager>.Instance.TryGetGameData(GameDataType.Archive, out int[] fixIDs))
			ArchiveDataFixIDs = fixIDs;
	}

	/// <summary>
	/// The record of the game being played; a new one joins the records.
	/// </summary>
	public ArchiveData CurArchiveData
	{
		get => mCurArchiveData;
		set
		{
			mCurArchiveData = value;
			if (value != null)
				ArchiveDataMap[value.ID] = value;
		}
	}
}
