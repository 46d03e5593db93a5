using System.Reflection;
using LitJson;

public static class Extension
{
	/// <summary>
	/// A deep copy through a JSON round trip. With copyText the private mLanguageData goes along.
	/// </summary>
	public static T CloneObject<T>(this T obj, bool copyText = false)
	{
		var copy = JsonHooks.ToObject<T>(JsonHooks.ToJson(obj, false));
		var field = typeof(T).GetField("mLanguageData", BindingFlags.Instance | BindingFlags.NonPublic);
		if (copyText && field != null)
			field.SetValue(copy, ((LanguageData)field.GetValue(obj)).CloneObject());
		return copy;
	}
}
