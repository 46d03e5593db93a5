/*
 * Builds every path from UserPath by DataType, reads JSON into objects, writes objects back, lists
 * subfolders and deletes folders. For DataType.Game, reads fall back to DataPath and folder lists
 * take in both roots, while Save writes only under UserPath/Game.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// Reads and writes JSON data. Game data comes from DataPath, where an edited copy under
/// UserPath/Game is read first; saves, mods and editor output go under UserPath.
/// </summary>
public class DataManager : Singleton<DataManager>
{
	public static string DataPath = "data";

	public static string UserPath = Path.Combine(Path.GetTempPath(), "sect-user");

	public string GetDir(string name, DataType type, string path = null, ulong modID = 0)
	{
		// Game and any value outside the enum take the default branch.
		switch (type)
		{
			case DataType.Local:
				return Path.Combine(UserPath, "Mods", modID.ToString(), name);
			case DataType.Workshop:
				return Path.Combine(UserPath, "Workshop", modID.ToString(), name);
			case DataType.User:
				// A null path drops out, so the name sits straight under Saves.
				return Path.Combine(UserPath, "Saves", path ?? "", name);
			default:
				return Path.Combine(UserPath, "Game", name);
		}
	}

	private string FindFile(string name, DataType type, string path, ulong modID)
	{
		string file = GetDir(name, type, path, modID) + ".json";
		// Only game data falls back; a missing mod or save file stays missing, and Load then
		// returns default.
		if (type == DataType.Game && !File.Exists(file))
			file = Path.Combine(DataPath, name + ".json");
		return file;
	}

	public T Load<T>(string name, DataType type, string path = null, ulong modID = 0)
	{
		string file = FindFile(name, type, path, modID);
		if (!File.Exists(file))
			return default;
		return JsonHooks.ToObject<T>(File.ReadAllText(file));
	}

	public void Save(string name, object data, DataType type, string path = null, ulong modID = 0)
	{
		JsonMapper.ToJson(GetDir(name, type, path, modID) + ".json", data, true, false);
	}

	/// <summary>
	/// Fills dirs with the names of the folders under path (-1: any number).
	/// </summary>
	public void GetAllDirName(ref List<string> dirs, string path, DataType type, int count, ulong modID = 0)
	{
		var roots = new List<string> { GetDir(path, type, null, modID) };
		// The user root is scanned first, so a folder in both roots is listed once.
		if (type == DataType.Game)
			roots.Add(Path.Combine(DataPath, path));
		foreach (var root in roots)
		{
			if (!Directory.Exists(root))
				continue;
			foreach (var dir in Directory.GetDirectories(root))
			{
				string dirName = Path.GetFileName(dir);
				// The count cap also counts names already in dirs; with count 2, an empty list and
				// three folders, only the first two returned are added.
				if (!dirs.Contains(dirName) && (count < 0 || dirs.Count < count))
					dirs.Add(dirName);
			}
		}
	}

	public void DeleteDir(string name, DataType type, string path = null, ulong modID = 0)
	{
		string dir = GetDir(name, type, path, modID);
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}
}
