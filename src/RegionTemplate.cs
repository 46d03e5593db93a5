using System.Collections.Generic;

/// <summary>
/// What a region made in the map editor starts with.
/// </summary>
public class RegionTemplate
{
	public string ID;

	public string Name;

	public string Desc;

	public RegionAttributes Attributes;

	public Dictionary<int, int> PropertyMap;
}
