using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Opens its panel while the pointer is over the object and closes it when the pointer leaves. An
/// argument that is a Func&lt;string&gt; is asked at show time; a lone Func&lt;PanelBase&gt; opens the
/// panel itself (null: no tooltip).
/// </summary>
public class ToolTip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public PanelEnum mPanelEnum;

	public int PanelID = -1;

	private object[] mArgs = Array.Empty<object>();

	private bool mFixedPosition;

	private bool mShowing;

	public void Init(PanelEnum panelEnum, params object[] args)
	{
		mPanelEnum = panelEnum;
		mArgs = args;
		mFixedPosition = false;
	}

	public void InitFixedPositionPanel(PanelEnum panelEnum, params object[] args)
	{
		Init(panelEnum, args);
		mFixedPosition = true;
	}

	/// <summary>
	/// Shows the panel again with fresh arguments while the pointer is over the object.
	/// </summary>
	public void Refresh()
	{
		if (mShowing)
			ShowPanel();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		mShowing = true;
		ShowPanel();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		mShowing = false;
		SingletonMonoBehaviour<UIManager>.Instance.Close(PanelID);
	}

	public virtual void ShowPanel()
	{
		PanelBase panel;
		if (mArgs.Length == 1 && mArgs[0] is Func<PanelBase> open)
		{
			panel = open();
		}
		else
		{
			var args = new object[mArgs.Length];
			for (int i = 0; i < args.Length; i++)
				args[i] = mArgs[i] is Func<string> text ? text() : mArgs[i];
			panel = SingletonMonoBehaviour<UIManager>.Instance.OpenUnique(mPanelEnum, args);
		}
		if (panel == null)
			return;
		PanelID = panel.PanelID;
		if (mFixedPosition)
			ShowAtFixedPosition(panel);
	}

	/// <summary>
	/// Places the panel at this object.
	/// </summary>
	public void ShowAtFixedPosition(PanelBase panel)
	{
		panel.transform.position = transform.position;
	}
}
