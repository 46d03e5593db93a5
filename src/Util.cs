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
		/// Fills the [PLAYER] tag of a text with the leader's name.
		/// </summary>
		public static string ReplaceVariable(string text)
		{
			return text.ReplaceParam(FormatParamType.PLAYER.ToString(), SingletonMonoBehaviour<CharacterModel>.Instance.GetLeader()?.GetName());
		}
	}
}
