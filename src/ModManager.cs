using System.Collections.Generic;

namespace Custom.Distribution
{
	/// <summary>
	/// The known mods by ID, and the mod the editors work on (0: the base game).
	/// </summary>
	public static class ModManager
	{
		public static ulong CurModID;

		public static readonly Dictionary<ulong, ModInfo> ModInfoMap = new Dictionary<ulong, ModInfo>();

		/// <summary>
		/// The mod, or null for the base game or an unknown ID.
		/// </summary>
		public static ModInfo GetModInfo(ulong modID)
		{
			ModInfoMap.TryGetValue(modID, out var modInfo);
			return modInfo;
		}

		public static (DataType, ulong) GetDataTypeAndModID(ModInfo modInfo)
		{
			return (modInfo.IsLocal ? DataType.Local : DataType.Workshop, modInfo.Id);
		}

		public static DataType GetDataTypeByModID(ulong modID)
		{
			var modInfo = GetModInfo(modID);
			if (modInfo == null)
				return DataType.Game;
			return modInfo.IsLocal ? DataType.Local : DataType.Workshop;
		}
	}
}
