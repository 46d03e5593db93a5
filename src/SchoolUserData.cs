/*
 * Saved school state: work data by ID, names, difficulty and prestige.
 */
using System.Collections.Generic;

public class SchoolUserData
{
	public Dictionary<int, WorkData> WorkDataMap = new Dictionary<int, WorkData>();
	public string SchoolName;
	public string LeaderSurname;
	public string LeaderPersonalName;
	public GameDifficulty Difficulty;
	public int Prestige;
}
