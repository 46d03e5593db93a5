/// <summary>
/// Asks a question: its text and the Yes/No buttons its PromptData asks for; the answer goes to the
/// callback once the panel has closed. Confirm answers Yes (when offered), cancel answers No.
/// </summary>
public class PanelPrompt : PanelBase
{
	private PromptData mData;

	public override void Init(params object[] args)
	{
		mContainer["YesBtn"].SetButtonOnClick(() => Answer(true));
		mContainer["NoBtn"].SetButtonOnClick(() => Answer(false));
	}

	public override void Show(params object[] args)
	{
		mData = (PromptData)args[0];
		mContainer["Content"].TextMeshProUGUI.text = mData.Content;
		mContainer["YesBtn"].Active = (mData.Buttons & PromptButton.Yes) != 0;
		mContainer["NoBtn"].Active = (mData.Buttons & PromptButton.No) != 0;
		mContainer["YesBtn/Text"].TextMeshProUGUI.text = LocalizationManager.Instance.GetText(mData.YesText ?? ConstText.Yes);
		mContainer["NoBtn/Text"].TextMeshProUGUI.text = LocalizationManager.Instance.GetText(mData.NoText ?? ConstText.No);
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	public override void OnConfirm()
	{
		if (mContainer["YesBtn"].Active)
			Answer(true);
	}

	public override void OnCancel()
	{
		Answer(false);
	}

	private void Answer(bool yes)
	{
		var data = mData;
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		data.Callback?.Invoke(yes);
	}
}
