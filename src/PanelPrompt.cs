using TMPro;

/// <summary>
/// Asks the question of its PromptData with the Yes and No buttons its flags ask for; the answer
/// (Return: yes, Escape: no) closes it and goes to the callback.
/// </summary>
public class PanelPrompt : PanelBase
{
	public TextMeshProUGUI Content;

	private PromptData mData;

	public override void Init(params object[] args)
	{
		mContainer["YesBtn"].SetButtonOnClick(() => Answer(true));
		mContainer["NoBtn"].SetButtonOnClick(() => Answer(false));
	}

	public override void Show(params object[] args)
	{
		mData = (PromptData)args[0];
		Content.text = mData.Content;
		var localization = Singleton<LocalizationManager>.Instance;
		mContainer["YesBtn"].Active = (mData.Buttons & PromptButton.Yes) != 0;
		mContainer["YesBtn"].TextMeshProUGUI.text = mData.YesText ?? localization.GetText(ConstText.Yes);
		mContainer["NoBtn"].Active = (mData.Buttons & PromptButton.No) != 0;
		mContainer["NoBtn"].TextMeshProUGUI.text = mData.NoText ?? localization.GetText(ConstText.No);
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}

	public override void OnConfirm()
	{
		Answer(true);
	}

	public override void OnCancel()
	{
		Answer(false);
	}

	private void Answer(bool yes)
	{
		var callback = mData.Callback;
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		callback?.Invoke(yes);
	}
}
