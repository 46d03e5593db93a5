using System.Collections.Generic;

/// <summary>
/// What the item detail panel shows: the item, whether the Alt key shows more, and hint lines.
/// </summary>
public class ItemDetailUIArgs
{
	public ItemInfo Info;

	public bool EnableAltKey;

	public List<string> Tips = new List<string>();

	public static ItemDetailUIArgs Get()
	{
		return new ItemDetailUIArgs();
	}

	public override string ToString()
	{
		return Info?.GetText("Name") + " " + string.Join(" ", Tips);
	}
}
