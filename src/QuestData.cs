/// <summary>
/// A quest's progress in a save.
/// </summary>
public class QuestData
{
	public string ID;

	public int Stage;
}
