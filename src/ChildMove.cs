/// <summary>
/// A move that follows another, and whether the technique sheet lists it.
/// </summary>
public class ChildMove
{
	public string ID;
	public bool Show;
}
