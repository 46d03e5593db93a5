/// <summary>
/// One modifier state and the text ID of its description.
/// </summary>
public class ModifierStateInfo
{
	public ModifierState Type;
	public string Desc;
}
