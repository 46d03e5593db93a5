/// <summary>
/// The technique sheet: holds the MartialDetailUI and shows the martial skill it is opened with
/// (args: the character ID, then the martial skill ID).
/// </summary>
public class PanelMartialDetail : PanelBase
{
	private MartialDetailUI mDetailUI;

	public override void Init(params object[] args)
	{
		mDetailUI = gameObject.AddComponent<MartialDetailUI>();
		mDetailUI.Init(mContainer);
	}

	public override void Show(params object[] args)
	{
		mDetailUI.ShowInfo((int)args[0], SingletonMonoBehaviour<MartialSkillModel>.Instance.GetMartialSkillInfo((string)args[1]));
	}

	public override void Refresh(params object[] args)
	{
		Show(args);
	}
}
