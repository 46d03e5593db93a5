using System;

/// <summary>
/// Tooltip shown beside a member in the game's editors.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class ToolTipAttribute : Attribute
{
	public string Text;

	public ToolTipAttribute(string text)
	{
		Text = text;
	}
}

/// <summary>
/// The member is not listed in the game's editors.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class HideInEditorAttribute : Attribute
{
}

/// <summary>
/// A free-form flag that editor panels look for by name.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class CustomFlagAttribute : Attribute
{
	public string Flag;

	public CustomFlagAttribute(string flag)
	{
		Flag = flag;
	}
}
