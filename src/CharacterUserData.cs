using System.Collections.Generic;

public class CharacterUserData
{
	public Dictionary<int, Character> ChrMap = new Dictionary<int, Character>();
}
