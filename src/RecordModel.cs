using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message log: lines in their colour, newest last, also written to the console.
/// </summary>
public class RecordModel : SingletonMonoBehaviour<RecordModel>
{
	public readonly List<KeyValuePair<CustomColor, string>> RecordList = new List<KeyValuePair<CustomColor, string>>();

	public void AddRecord(CustomColor color, string text)
	{
		RecordList.Add(new KeyValuePair<CustomColor, string>(color, text));
		Debug.Log(text);
	}

	/// <summary>
	/// A line of that kind; system lines are in the normal colour.
	/// </summary>
	public void AddRecord(RecordType type, string text)
	{
		AddRecord(CustomColor.Normal, text);
	}
}
