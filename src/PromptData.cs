using System;

/// <summary>
/// What the Prompt panel asks: its text, its buttons, and the callback that gets the answer (true: Yes).
/// </summary>
public class PromptData
{
	public string Content;
	public PromptButton Buttons = PromptButton.Yes;
	public string YesText;
	public string NoText;
	public Action<bool> Callback;
}
