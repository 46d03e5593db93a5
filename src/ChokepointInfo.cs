/// <summary>
/// One chokepoint (瓶颈) of a martial skill and its text.
/// </summary>
public class ChokepointInfo
{
	public string Desc;
}
