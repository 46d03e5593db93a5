using System;
using TMPro;

/// <summary>
/// Shows one origin entity of the map editor: its ID, kind, place and mod; closing it calls back.
/// Args: entity ID, Action, the mod being edited.
/// </summary>
public class PanelEditMapEntityData : PanelBase
{
	public TextMeshProUGUI Text;

	private Action mCallback;

	public override void Init(params object[] args)
	{
		mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
	}

	public override void Show(params object[] args)
	{
		var data = SingletonMonoBehaviour<MapEntityModel>.Instance.GetOriginData((string)args[0]);
		mCallback = (Action)args[1];
		Text.text = Singleton<LocalizationManager>.Instance.Format("{0} {1} {2}/{3} mod {4}", data.ID, data.GetEditorName(), data.LocationID, data.RegionID, data.ModID);
	}

	public override void Hide()
	{
		mCallback();
	}
}
