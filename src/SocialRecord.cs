/// <summary>
/// One line of a character's social record: a text (or text ID with '|'-joined arguments) and when.
/// </summary>
public class SocialRecord
{
	public string Text;
	public string Args;
	public bool IsTextID;
	public int Time;
}
