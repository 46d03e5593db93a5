public class SchoolUserData
{
	public string SchoolName;
	public string LeaderSurname;
	public string LeaderPersonalName;
	public GameDifficulty Difficulty;
	public int Prestige;
}
