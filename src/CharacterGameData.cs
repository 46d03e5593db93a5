using System.Collections.Generic;

public class CharacterGameData : BaseGameData
{
	/// <summary>
	/// The template of the player's characters.
	/// </summary>
	public string PlayerChrInfoID;
	public Dictionary<string, CharacterInfo> ChrInfoMap = new Dictionary<string, CharacterInfo>();
	public Dictionary<CharacterPropertyType, CharacterProperty> PropertyInfoMap = new Dictionary<CharacterPropertyType, CharacterProperty>();
	/// <summary>
	/// The properties whose points a new character shares out.
	/// </summary>
	public List<CharacterPropertyType> TalentPropertyList = new List<CharacterPropertyType>();
	/// <summary>
	/// Property (as int) to the base value a new player character starts with.
	/// </summary>
	public Dictionary<int, int> DefaultPlayerPropertyMap = new Dictionary<int, int>();
	/// <summary>
	/// Gender to the clothes a new player character may get.
	/// </summary>
	public Dictionary<int, List<string>> DefaultClothsMap = new Dictionary<int, List<string>>();
	public Dictionary<ChrSettingType, Dictionary<string, ChrSetting>> ChrSettingMap = new Dictionary<ChrSettingType, Dictionary<string, ChrSetting>>();
	public List<CharacterNature> NatureList = new List<CharacterNature>();
	public List<GenderTypeInfo> GenderTypeInfoList = new List<GenderTypeInfo>();
	public Dictionary<string, Characteristic> CharacteristicMap = new Dictionary<string, Characteristic>();
	/// <summary>
	/// How many traits a character draws.
	/// </summary>
	public int CharacteristicCount;
	/// <summary>
	/// The years a character may live.
	/// </summary>
	public RandomInt LifeSpan = new RandomInt();
	/// <summary>
	/// Per portrait part, the appearance each of its choices gives.
	/// </summary>
	public List<List<int>> ImagePartAppearances = new List<List<int>>();
	/// <summary>
	/// The martial skill level at which each rank above 0 starts.
	/// </summary>
	public List<int> RankLevels = new List<int>();
}
