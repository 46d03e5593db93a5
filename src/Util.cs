using System.Collections.Generic;
using System.Text;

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
	}
}
