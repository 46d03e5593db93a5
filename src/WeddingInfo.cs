/// <summary>
/// A kind of wedding.
/// </summary>
public class WeddingInfo
{
	public string ID;
}
