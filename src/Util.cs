using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Custom
{
	public static class Util
	{
		private static readonly Stack<StringBuilder> sBuilderPool = new Stack<StringBuilder>();

		public static StringBuilder GetStringBuilder()
		{
			return sBuilderPool.Count > 0 ? sBuilderPool.Pop() : new StringBuilder();
		}

		public static void RecycleStringBuiler(StringBuilder sb)
		{
			if (sb == null)
				return;
			sb.Clear();
			sBuilderPool.Push(sb);
		}

		/// <summary>
		/// Compares a with b by a ComparisonOperator code: 0 ==, 1 &gt;, 2 &gt;=, 3 &lt;, 4 &lt;=, 5 !=.
		/// </summary>
		public static bool Compare(int a, int b, int compareType)
		{
			switch (compareType)
			{
				case 0: return a == b;
				case 1: return a > b;
				case 2: return a >= b;
				case 3: return a < b;
				case 4: return a <= b;
				default: return a != b;
			}
		}

		/// <summary>
		/// The message line for a trigger condition that failed.
		/// </summary>
		public static string FormatTriggerFailedText(string text)
		{
			return "<color=#ff8080>" + text + "</color>";
		}

		/// <summary>
		/// Tags such as [Custom=key]: group 1 is the kind, group 2 the argument.
		/// </summary>
		public static readonly Regex CustomValueRegex = new Regex(@"\[([A-Za-z]+)=*([A-Za-z0-9_-]*)\]");

		/// <summary>
		/// Fills the [Custom=key] tags of a modifier description with the modifier's custom values,
		/// or 0 when there is no modifier. Other tags stay.
		/// </summary>
		public static string FormatModifierDesc(this string desc, Modifier modifier = null)
		{
			return CustomValueRegex.Replace(desc, m => m.Groups[1].Value != "Custom" ? m.Value
				: modifier == null ? "0" : modifier.GetCustomValue(m.Groups[2].Value).ToString());
		}

		/// <summary>
		/// Rich text in the colour given as "#rrggbb".
		/// </summary>
		public static string SetTextColor(string color, string text)
		{
			return "<color=" + color + ">" + text + "</color>";
		}
	
		/// <summary>
		/// Fills the tags of a text: [ENTITY] with the character's name, [PLAYER] with the leader's.
		/// </summary>
		public static string MatchAndFormatCommonText(string text, Character chr, Character leader)
		{
			return text.ReplaceParam(FormatParamType.ENTITY.ToString(), chr?.GetName()).ReplaceParam(FormatParamType.PLAYER.ToString(), leader?.GetName());
		}
	
		/// <summary>
		/// The text without its &lt;color&gt; tags.
		/// </summary>
		public static string GetColorlessText(string text)
		{
			return Regex.Replace(text ?? "", "</?color[^>]*>", "");
		}

		/// <summary>
		/// Appends count numbers, each from min to max, that share out amount at random (as far as
		/// the limits allow).
		/// </summary>
		public static void GetRandomNumbers(int amount, int min, int max, int count, List<int> result)
		{
			int start = result.Count, left = amount - min * count;
			for (int i = 0; i < count; i++)
				result.Add(min);
			using (ListPool<int>.Block(out var open))
			{
				for (int i = 0; i < count; i++)
					if (min < max)
						open.Add(start + i);
				for (; left > 0 && open.Count > 0; left--)
				{
					int k = UnityEngine.Random.Range(0, open.Count);
					if (++result[open[k]] >= max)
						open.RemoveAt(k);
				}
			}
		}

		/// <summary>
		/// Milliseconds since 1970 (UTC).
		/// </summary>
		public static long GetTimeStamp()
		{
			return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// Removes repeated entries, keeping the first of each.
		/// </summary>
		public static void Unique(List<string> list)
		{
			var seen = new HashSet<string>();
			list.RemoveAll(item => !seen.Add(item));
		}

		/// <summary>
		/// Fills the [PLAYER] tag of a text with the leader's name.
		/// </summary>
		public static string ReplaceVariable(string text)
		{
			return text.ReplaceParam(FormatParamType.PLAYER.ToString(), SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader()?.GetName());
		}
	
		/// <summary>
		/// Fills a random quest's text: [ENTITY] with its character's name, [REGION] with its region's.
		/// </summary>
		public static string MatchAndFormatRandomQuestText(string text, RandomQuestData data)
		{
			var chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(data.TargetChrID);
			var region = SingletonMonoBehaviour<MapModel>.Instance.GetRegionInfo(data.LocationID, data.RegionID);
			return text.ReplaceParam(FormatParamType.ENTITY.ToString(), chr?.GetName()).ReplaceParam(FormatParamType.REGION.ToString(), region?.GetName());
		}
	}
}
