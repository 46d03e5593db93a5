/// <summary>
/// A static holder for the global user setting, created with defaults when the type loads.
/// </summary>
public static class GlobalUserSettingManager
{
	public static GlobalUserSetting Setting = new GlobalUserSetting();
}
