/// <summary>
/// A built-in visual effect by asset name.
/// </summary>
public class NativeFX
{
	public string Name;
}
