/// <summary>
/// Finds visual assets by name. Art is not part of this build, so an effect is a named placeholder.
/// </summary>
public static class EditableAssetsManager
{
	public static bool GetNativeFX(string name, out NativeFX fx)
	{
		fx = string.IsNullOrEmpty(name) ? null : new NativeFX { Name = name };
		return fx != null;
	}

	public static bool GetFX(string name, out FXData fx)
	{
		fx = string.IsNullOrEmpty(name) ? null : new FXData { Name = name };
		return fx != null;
	}
}
