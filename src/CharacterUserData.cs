using System.Collections.Generic;

public class CharacterUserData
{
	public Dictionary<int, Character> ChrMap = new Dictionary<int, Character>();

	/// <summary>
	/// The members of the player's school.
	/// </summary>
	public List<int> PlayerChrIDList = new List<int>();

	public int LeaderChrID;
}
