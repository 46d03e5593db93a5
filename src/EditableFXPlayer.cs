/// <summary>
/// Plays a custom visual effect placed on the battlefield.
/// </summary>
public class EditableFXPlayer
{
	public FXData FX;
}
