using System;
using System.Collections.Generic;

/// <summary>
/// Lists the maps by ID, one toggle each, the current one turned on; at most the given number stay
/// on. Confirm (Return or ConfirmBtn) closes it and calls back with the chosen IDs.
/// Args: current map ID or null, Action&lt;List&lt;string&gt;&gt;, how many may be chosen, and the
/// mod being edited (every mod sees every map, so it is not used).
/// </summary>
public class PanelSelectMap : PanelBase
{
	public ItemList MapList;

	private readonly List<string> mMapIDList = new List<string>();

	private readonly List<string> mChosenList = new List<string>();

	private Action<List<string>> mOnConfirm;

	private int mMaxCount;

	public override void Init(params object[] args)
	{
		MapList.Init();
		mContainer["ConfirmBtn"].SetButtonOnClick(OnConfirm);
		mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
	}

	public override void Show(params object[] args)
	{
		mOnConfirm = (Action<List<string>>)args[1];
		mMaxCount = (int)args[2];
		mChosenList.Clear();
		if (args[0] is string curMapID)
			mChosenList.Add(curMapID);
		mMapIDList.Clear();
		mMapIDList.AddRange(SingletonMonoBehaviour<MapModel>.Instance.GetAllMapInfos().Keys);
		mMapIDList.Sort(string.CompareOrdinal);
		MapList.TrimItem(0);
		foreach (string id in mMapIDList)
		{
			var item = mContainer[MapList.InstantiateItem()];
			item["Label"].TextMeshProUGUI.text = id;
			item.Toggle.SetIsOnWithoutNotify(mChosenList.Contains(id));
			item.SetToggleOnValueChanged(isOn => OnToggle(id, isOn));
		}
	}

	private void OnToggle(string id, bool isOn)
	{
		mChosenList.Remove(id);
		if (isOn)
			mChosenList.Add(id);
		while (mChosenList.Count > mMaxCount)
		{
			mContainer[MapList.GetItem(mMapIDList.IndexOf(mChosenList[0]))].Toggle.SetIsOnWithoutNotify(false);
			mChosenList.RemoveAt(0);
		}
	}

	public override void OnConfirm()
	{
		if (mChosenList.Count == 0)
			return;
		var chosen = new List<string>(mChosenList);
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		mOnConfirm(chosen);
	}
}
