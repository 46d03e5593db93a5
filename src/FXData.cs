/// <summary>
/// A custom (editor-made) visual effect by asset name.
/// </summary>
public class FXData
{
	public string Name;
}
