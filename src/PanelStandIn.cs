using System.Collections;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// Stand-in for the panels that only show information and are not among the game's files
/// (character sheets, item and skill details, tooltips, region preview, ...) and,
/// until they are written, for the panels that answer a callback: it shows the arguments it was
/// opened with as text in "Text", and "CloseBtn" closes it.
/// </summary>
public class PanelStandIn : PanelBase
{
	public TextMeshProUGUI Text;

	public override void Init(params object[] args)
	{
		mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
	}

	public override void Show(params object[] args)
	{
		var words = new List<string>();
		foreach (var arg in args)
			words.Add(Describe(arg));
		Text.text = string.Join(" ", words);
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	private static string Describe(object arg)
	{
		if (arg is string || !(arg is IEnumerable items))
			return arg?.ToString() ?? "";
		var words = new List<string>();
		foreach (var item in items)
			words.Add(Describe(item));
		return "[" + string.Join(", ", words) + "]";
	}
}
