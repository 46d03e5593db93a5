using System.Collections.Generic;

public class SchoolGameData : BaseGameData
{
	public Dictionary<int, List<SchoolEvent>> SchoolEvents = new Dictionary<int, List<SchoolEvent>>();

	/// <summary>
	/// The leader's and the disciples' points: [0] properties, [1] knowledge, [2] martial skills.
	/// </summary>
	public List<CharacterPointInfo> LeaderPointsSet = new List<CharacterPointInfo>();
	public List<CharacterPointInfo> DisciplePointsSet = new List<CharacterPointInfo>();
	/// <summary>
	/// Text IDs of the difficulties' names and tooltips, by GameDifficulty.
	/// </summary>
	public List<string> DifficultyTexts = new List<string>();
	public List<string> DifficultyTooltips = new List<string>();
	/// <summary>
	/// Text IDs of the prologue of a new game.
	/// </summary>
	public List<string> FirstSceneTexts = new List<string>();
}
