/// <summary>
/// Points to share out: Amount in all, each share from Min to Max.
/// </summary>
public class CharacterPointInfo
{
	public int Min;
	public int Max;
	public int Amount;
}
