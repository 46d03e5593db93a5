using System.Collections.Generic;

public class CharacterGameData : BaseGameData
{
	public Dictionary<CharacterPropertyType, CharacterProperty> PropertyInfoMap;
}
