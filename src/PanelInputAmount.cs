using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Asks for a number: the caller fills GetArgs() and opens InputAmount. The amount typed in
/// AmountInput is kept within MinValue..MaxValue; ConfirmBtn (or Return) closes the panel and hands
/// the amount to Callback, CloseBtn (or Escape) closes it without.
/// </summary>
public class PanelInputAmount : PanelBase
{
	public class Args
	{
		public int CurValue;

		public int MinValue;

		public int MaxValue;

		public string Title;

		public string Content;

		public Action<int> Callback;
	}

	private static Args sArgs = new Args();

	public TextMeshProUGUI TitleText;

	public TextMeshProUGUI ContentText;

	public TMP_InputField AmountInput;

	private Args mArgs;

	private int mValue;

	/// <summary>
	/// Fresh arguments for the next open.
	/// </summary>
	public static Args GetArgs()
	{
		sArgs = new Args();
		return sArgs;
	}

	public override void Init(params object[] args)
	{
		AmountInput.onEndEdit.AddListener(text => SetValue(int.TryParse(text, out int value) ? value : mValue));
		mContainer["ConfirmBtn"].SetButtonOnClick(OnConfirm);
		mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
	}

	public override void Show(params object[] args)
	{
		mArgs = sArgs;
		TitleText.text = mArgs.Title;
		ContentText.text = mArgs.Content;
		SetValue(mArgs.CurValue);
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	public override void OnConfirm()
	{
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		mArgs.Callback?.Invoke(mValue);
	}

	private void SetValue(int value)
	{
		mValue = Mathf.Clamp(value, mArgs.MinValue, mArgs.MaxValue);
		AmountInput.SetTextWithoutNotify(mValue.ToString());
	}
}
