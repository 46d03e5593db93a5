using System.Collections.Generic;

namespace Custom.Distribution
{
	/// <summary>
	/// A mod: its ID, whether it is local or from the workshop, and its file lists per model.
	/// </summary>
	public class ModInfo
	{
		public ulong Id;

		public bool IsLocal;

		public string Name;

		private readonly Dictionary<string, List<string>> mModPathMap = new Dictionary<string, List<string>>();

		/// <summary>
		/// The same list object on each call, so a model can fill it and walk it later.
		/// </summary>
		public List<string> GetModPaths(string name)
		{
			if (!mModPathMap.TryGetValue(name, out var list))
				mModPathMap[name] = list = new List<string>();
			return list;
		}

		public string GetName()
		{
			return Name;
		}
	}
}
