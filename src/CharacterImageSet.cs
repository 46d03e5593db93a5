using System.Collections.Generic;

/// <summary>
/// A portrait: for its gender, the choice made for each portrait part.
/// </summary>
public class CharacterImageSet
{
	public int Gender;
	public List<int> Parts = new List<int>();

	public static CharacterImageSet GetRandom(int gender)
	{
		var set = new CharacterImageSet { Gender = gender };
		foreach (var choices in SingletonMonoBehaviour<CharacterModel>.Instance.mGameData.ImagePartAppearances)
			set.Parts.Add(UnityEngine.Random.Range(0, choices.Count));
		return set;
	}

	public override string ToString()
	{
		return Gender + ":" + string.Join(",", Parts);
	}
}
