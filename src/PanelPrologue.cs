using System;
using System.Collections.Generic;

/// <summary>
/// Shows its texts one after another (NextBtn or confirm); after the last, or on cancel, it closes
/// and runs its completion callback.
/// </summary>
public class PanelPrologue : PanelBase
{
	private List<string> mTextIDs;

	private Action mOnComplete;

	private int mIndex;

	public override void Init(params object[] args)
	{
		mContainer["NextBtn"].SetButtonOnClick(Next);
	}

	public override void Show(params object[] args)
	{
		mTextIDs = (List<string>)args[0];
		mOnComplete = (Action)args[1];
		mIndex = -1;
		Next();
	}

	private void Next()
	{
		if (++mIndex < mTextIDs.Count)
		{
			mContainer["Text"].TextMeshProUGUI.text = LocalizationManager.Instance.GetText(mTextIDs[mIndex]);
			return;
		}
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		mOnComplete?.Invoke();
	}

	public override void OnConfirm()
	{
		Next();
	}

	public override void OnCancel()
	{
		mIndex = mTextIDs.Count;
		Next();
	}
}
