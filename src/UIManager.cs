using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens one panel per PanelEnum member and keeps the open ones in a stack; the top panel covers
/// the rest and gets the confirm (Return) and cancel (Escape) keys.
/// </summary>
public class UIManager : SingletonMonoBehaviour<UIManager>
{
	private readonly Dictionary<PanelEnum, PanelBase> mPanelMap = new Dictionary<PanelEnum, PanelBase>();

	private readonly List<PanelBase> mOpenList = new List<PanelBase>();

	public PanelBase OpenUnique(PanelEnum panelEnum, params object[] args)
	{
		return Open(GetPanel(panelEnum, args), args);
	}

	public PanelBase OpenUniqueInLayer(PanelEnum panelEnum, int layer, params object[] args)
	{
		var panel = GetPanel(panelEnum, args);
		panel.RuntimeLayer = layer;
		return Open(panel, args);
	}

	public void RefreshUniquePanel(PanelEnum panelEnum)
	{
		if (mPanelMap.TryGetValue(panelEnum, out var panel) && panel.isOpen)
			panel.Refresh();
	}

	public void Close(PanelBase panel)
	{
		if (!panel.isOpen)
			return;
		mOpenList.Remove(panel);
		panel.isOpen = false;
		panel.Hide();
		panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes the open panel with that PanelID, as a tooltip does when the pointer leaves.
	/// </summary>
	public void Close(int panelID)
	{
		var panel = mOpenList.Find(p => p.PanelID == panelID);
		if (panel != null)
			Close(panel);
	}

	/// <summary>
	/// True when the panel is open and another open panel lies above it; that one comes out.
	/// </summary>
	public bool IsCovered(PanelBase panel, out PanelBase cover)
	{
		cover = panel.isOpen && mOpenList[mOpenList.Count - 1] != panel ? mOpenList[mOpenList.Count - 1] : null;
		return cover != null;
	}

	/// <summary>
	/// The open panels from the bottom to the top.
	/// </summary>
	public IReadOnlyList<PanelBase> OpenPanels => mOpenList;

	private PanelBase GetPanel(PanelEnum panelEnum, object[] args)
	{
		if (mPanelMap.TryGetValue(panelEnum, out var panel) && panel != null)
			return panel;
		Type type = typeof(PanelBase).Assembly.GetType("Panel" + panelEnum);
		if (type == null || !type.IsSubclassOf(typeof(PanelBase)))
			type = typeof(PanelStandIn);
		var go = new GameObject(panelEnum.ToString());
		go.transform.SetParent(transform, false);
		panel = (PanelBase)go.AddComponent(type);
		panel.PanelID = (int)panelEnum;
		panel.mContainer = new TransformContainer(go.transform);
		mPanelMap[panelEnum] = panel;
		panel.Init(args);
		go.SetActive(false);
		return panel;
	}

	private PanelBase Open(PanelBase panel, object[] args)
	{
		mOpenList.Remove(panel);
		mOpenList.Add(panel);
		panel.transform.SetAsLastSibling();
		if (panel.isOpen)
		{
			panel.Refresh(args);
			return panel;
		}
		panel.isOpen = true;
		panel.gameObject.SetActive(true);
		panel.Show(args);
		return panel;
	}

	private void Update()
	{
		if (mOpenList.Count > 0)
		{
			var top = mOpenList[mOpenList.Count - 1];
			if (Input.GetKeyDown(KeyCode.Return))
				top.OnConfirm();
			else if (Input.GetKeyDown(KeyCode.Escape) && GameTempValue.CanCancel)
				top.OnCancel();
		}
		GameTempValue.CanCancel = true;
	}
}
