using System;
using TMPro;

/// <summary>
/// Asks for a whole number under a title; confirm (Return or ConfirmBtn) closes it and calls back
/// with the number typed, kept within min and max.
/// </summary>
public class PanelEditorInteger : PanelBase
{
	public TextMeshProUGUI Title;

	public TMP_InputField Input;

	private int mMin;

	private int mMax;

	private Action<int> mOnConfirm;

	public static void Open(int value, int min, int max, string title, Action<int> onConfirm)
	{
		SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(PanelEnum.EditorInteger, value, min, max, title, onConfirm);
	}

	public override void Init(params object[] args)
	{
		mContainer["ConfirmBtn"].SetButtonOnClick(OnConfirm);
		mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
	}

	public override void Show(params object[] args)
	{
		Input.SetTextWithoutNotify(args[0].ToString());
		mMin = (int)args[1];
		mMax = (int)args[2];
		Title.text = (string)args[3];
		mOnConfirm = (Action<int>)args[4];
	}

	public override void OnConfirm()
	{
		int.TryParse(Input.text, out int value);
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		mOnConfirm(Math.Clamp(value, mMin, mMax));
	}
}
