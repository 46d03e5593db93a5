using System.Collections.Generic;

/// <summary>
/// The life cycle that GlobalManager runs on every model: init, game data, infos, then per save.
/// A model implements the steps it has work for; the others do nothing.
/// </summary>
public interface IModel
{
	void InitModel(ILogService logService) { }

	void LoadGameData() { }

	void LoadInfo() { }

	void AfterLoadGameData() { }

	int GetModFileCount(Custom.Distribution.ModInfo modInfo) { return 0; }

	void LoadModGameData(Custom.Distribution.ModInfo modInfo) { }

	void LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList) { }

	void UnloadUserData() { }

	void AfterLoadUserData() { }

	void SaveMod(ulong modID) { }

	void SaveGame(string path) { }
}
