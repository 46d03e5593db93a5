using System.Collections.Generic;

public class CharacterUserData
{
	public Dictionary<int, Character> ChrMap = new Dictionary<int, Character>();

	/// <summary>
	/// The members of the player's school.
	/// </summary>
	public List<int> PlayerChrIDList = new List<int>();

	public int LeaderChrID;

	/// <summary>
	/// The custom portraits of characters by ID.
	/// </summary>
	public Dictionary<int, CharacterImageSet> CustomChrImageMap = new Dictionary<int, CharacterImageSet>();

	/// <summary>
	/// The last ID given to a new character.
	/// </summary>
	public int LastChrID;
}
