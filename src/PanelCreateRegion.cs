/*
 * Each Show rebuilds the template rows, sorted by ID and labelled with the ID and name, and
 * remembers the callback for the click.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Lists the region templates; clicking one closes the panel and calls back with its ID.
/// </summary>
public class PanelCreateRegion : PanelBase
{
	public ItemList TemplateList;

	private Action<string> mOnConfirm;

	public override void Init(params object[] args)
	{
		TemplateList.Init();
		mContainer["CloseBtn"].SetButtonOnClick(OnCancel);
	}

	public override void Show(params object[] args)
	{
		mOnConfirm = (Action<string>)args[0];
		var templates = new List<RegionTemplate>(SingletonMonoBehaviour<MapModel>.Instance.mGameData.RegionTemplateMap.Values);
		// Ordinal comparison orders by character code regardless of culture, so "B2" comes before
		// "a1".
		templates.Sort((a, b) => string.CompareOrdinal(a.ID, b.ID));
		TemplateList.TrimItem(0);
		foreach (var template in templates)
		{
			var item = mContainer[TemplateList.InstantiateItem()];
			item["Label"].TextMeshProUGUI.text = template.ID + " " + template.Name;
			item.SetButtonOnClick(() =>
			{
				// The panel closes before the callback runs; each lambda captures its own
				// template, because foreach makes a fresh variable per iteration.
				SingletonMonoBehaviour<UIManager>.Instance.Close(this);
				mOnConfirm(template.ID);
			});
		}
	}
}
