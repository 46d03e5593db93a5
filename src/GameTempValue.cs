/// <summary>
/// Session flags shared by the UI.
/// </summary>
public static class GameTempValue
{
	/// <summary>
	/// Set false by an input field whose edit the cancel key ended, so that key does not also
	/// cancel the panel; UIManager sets it back each frame.
	/// </summary>
	public static bool CanCancel = true;

	public static bool IsOverture;

	/// <summary>
	/// True while the pointer is over a panel that uses the right mouse button itself.
	/// </summary>
	public static bool DisableMouse1;

	/// <summary>
	/// True while an editor runs rather than a game.
	/// </summary>
	public static bool EditorMode;
}
