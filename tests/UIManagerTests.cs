/*
 * Exercises UIManager: reuse of unique panels, which panel covers which, closing, Escape handled
 * through the engine loop, a panel opened with a pooled list argument, and a text host that drives
 * panels by command. The constructor and Dispose both destroy the manager's GameObject, so no test
 * sees panels opened by another.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

public class UIManagerTests : IDisposable
{
	public UIManagerTests() { TestGame.NewGame(); Dispose(); }

	public void Dispose() { UnityEngine.Object.Destroy(UIManager.Instance.gameObject); }

	[Fact]
	public void OpenRefreshCloseAndTheStack()
	{
		var ui = UIManager.Instance;
		var first = ui.OpenUnique(PanelEnum.ItemDetail, "a");
		// Opening a unique panel again returns the same one and refreshes its text with the new
		// argument.
		Assert.Same(first, ui.OpenUnique(PanelEnum.ItemDetail, "b"));
		Assert.Equal("b", first.mContainer["Text"].TextMeshProUGUI.text);
		var second = ui.OpenUnique(PanelEnum.ToolTip, "c");
		// The later panel covers the earlier one. Closing it hides it, removes it from OpenPanels
		// and uncovers the first.
		Assert.True(ui.IsCovered(first, out var cover));
		Assert.Same(second, cover);
		Assert.False(ui.IsCovered(second, out _));
		ui.Close(second);
		Assert.False(second.isOpen || second.gameObject.activeSelf || ui.IsCovered(first, out _));
		Assert.Equal(new[] { first }, ui.OpenPanels);
	}

	[Fact]
	public void EscapeClosesTheTopPanelUnlessAnEditTookIt()
	{
		var below = UIManager.Instance.OpenUnique(PanelEnum.ToolTip, "a");
		var top = UIManager.Instance.OpenUnique(PanelEnum.ItemDetail, "b");
		// With CanCancel false, the first Escape leaves the top panel open. The next Escape closes
		// only the top panel and leaves the one below open.
		GameTempValue.CanCancel = false;
		Input.Press(KeyCode.Escape);
		EngineLoop.Step(0.1f);
		Assert.True(top.isOpen);
		Input.Press(KeyCode.Escape);
		EngineLoop.Step(0.1f);
		Assert.False(top.isOpen);
		Assert.True(below.isOpen);
	}

	[Fact]
	public void StandInShowsItsArgumentsAfterThePooledListGoesBack()
	{
		var list = ListPool<int>.Get();
		list.AddRange(new[] { 7, 9 });
		var panel = UIManager.Instance.OpenUniqueInLayer(PanelEnum.CharacterDetailWithList, 2, list, 7, UIAccess.ReadOnly);
		// The list goes back to the pool before the text is read, yet the panel still shows [7,
		// 9], so the arguments were captured when it opened.
		ListPool<int>.Recycle(list);
		Assert.IsType<PanelStandIn>(panel);
		Assert.Equal(2, panel.RuntimeLayer);
		Assert.Equal("[7, 9] 7 ReadOnly", panel.mContainer["Text"].TextMeshProUGUI.text);
	}

	[Fact]
	public void HostOpensClicksTypesAndShows()
	{
		var panel = UIManager.Instance.OpenUnique(PanelEnum.ItemDetail, "sword", 3);
		var field = new GameObject("Name").AddComponent<TMP_InputField>();
		field.transform.SetParent(panel.transform);
		string ended = null;
		field.onEndEdit.AddListener(text => ended = text);

		// The host script types into the Name field by object name and reports a missing object
		// without creating it. It then prints the panel tree, closes the panel through CloseBtn,
		// and opens ToolTip with its arguments.
		string printed = HostTests.RunHost("type Name Zhang San\nclick Nope\nshow\nclick CloseBtn\nopen ToolTip 2 true\nshow\nquit\n");
		Assert.Equal("Zhang San", ended);
		Assert.Contains("no such object: Nope", printed);
		Assert.Null(TransformContainer.FindExisting(panel.transform, "Nope"));
		Assert.Contains("[ItemDetail]\n  Text: sword 3\n  CloseBtn\n  Name: Zhang San\n", printed);
		Assert.False(panel.isOpen);
		Assert.EndsWith("opened ToolTip\n[ToolTip]\n  Text: 2 True\n  CloseBtn\n", printed);
	}
}
