/*
 * Tests the panel for choosing default travel items from the vault. The panel is opened with
 * backpack weight and capacity arguments, and the default amounts it sets are kept in ItemModel.
 * Rows reads what a list shows, SetAmount goes through the InputAmount panel, and the constructor
 * starts a new game and reuses Dispose to clear the UI it would otherwise inherit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class DefaultTravelItemsTests : IDisposable
{
	readonly ItemModel mItems;

	public DefaultTravelItemsTests()
	{
		TestGame.NewGame();
		Dispose();
		mItems = ItemModel.Instance;
	}

	public void Dispose() { UnityEngine.Object.Destroy(UIManager.Instance.gameObject); }

	static PanelBase Open(int backpack = 10, int capacity = 50)
	{
		return UIManager.Instance.OpenUnique(PanelEnum.DefaultTravelItems, backpack, capacity);
	}

	/// <summary>The shown rows of a list as "name amount", with "!" for an active child named flag.</summary>
	static string Rows(PanelBase panel, string list, string flag = "mark")
	{
		var rows = new List<string>();
		// Only active children that have a Name child count as rows, so other children under the
		// list are skipped.
		foreach (Transform row in TransformContainer.FindExisting(panel.transform, list))
			if (row.gameObject.activeSelf && TransformContainer.FindExisting(row, "Name") != null)
			{
				var c = panel.mContainer[row];
				var marked = TransformContainer.FindExisting(row, flag);
				rows.Add(c["Name"].TextMeshProUGUI.text + " " + c["Amount"].TextMeshProUGUI.text + (marked != null && marked.gameObject.activeSelf ? "!" : ""));
			}
		return string.Join(", ", rows);
	}

	static void Click(PanelBase panel, string path) { panel.mContainer[path].Button.onClick.Invoke(); }

	/// <summary>Clicks the row, enters the amount in InputAmount and confirms.</summary>
	static void SetAmount(PanelBase panel, string rowButton, string amount)
	{
		Click(panel, rowButton);
		var input = (PanelInputAmount)UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
		input.AmountInput.text = amount;
		input.AmountInput.onEndEdit.Invoke(amount);
		Click(input, "ConfirmBtn");
	}

	[Fact]
	public void OpenShowsTheVaultTheDefaultItemsCapacityAndWeight()
	{
		mItems.SetDefaultTravelItem("baozi", 3);
		var panel = Open();
		// Baozi is marked in the vault list because it is a default item; capacity 50 is shown as
		// passed in and weight 13 as the panel computes it.
		Assert.Equal("铁剑 2, 包子 30!, 干粮 4, 金创药 5", Rows(panel, "m_InventoryList"));
		Assert.Equal("包子 3", Rows(panel, "m_DefaultList"));
		Assert.Equal("50", panel.mContainer["m_MaxCapacityText"].TextMeshProUGUI.text);
		Assert.Equal("13", panel.mContainer["m_CurrentWeightText"].TextMeshProUGUI.text);
	}

	[Fact]
	public void FilterByCategoryAndKeywordAndKeepTheSortOptions()
	{
		var panel = Open();
		Assert.Equal("全部 食物 药品 武器", string.Join(" ", new[] { 0, 1, 2, 3 }.Select(i => panel.mContainer["m_InventoryToggleList/" + i + "/Name"].TextMeshProUGUI.text)));
		// Choosing a category turns "all" off; a keyword narrows the category further.
		panel.mContainer["m_InventoryToggleList/1"].Toggle.isOn = true;
		Assert.False(panel.mContainer["m_InventoryToggleList/0"].Toggle.isOn);
		Assert.Equal("包子 30, 干粮 4", Rows(panel, "m_InventoryList"));
		panel.mContainer["m_VaultFilterUI/m_KeywordInput"].TMP_InputField.onEndEdit.Invoke("干");
		Assert.Equal("干粮 4", Rows(panel, "m_InventoryList"));

		// Back to "all", two clicks on Weight flip the order to descending, and the order survives
		// closing and reopening the panel.
		panel.mContainer["m_InventoryToggleList/0"].Toggle.onValueChanged.Invoke(true);
		Click(panel, "m_VaultSorterUI/WeightBtn");
		Click(panel, "m_VaultSorterUI/WeightBtn");
		UIManager.Instance.Close(panel);
		panel = Open();
		Assert.Equal("Weight↓", panel.mContainer["m_VaultSorterUI/m_OrderText"].TextMeshProUGUI.text);
		Assert.Equal("铁剑 2, 干粮 4, 包子 30, 金创药 5", Rows(panel, "m_InventoryList"));
	}

	[Fact]
	public void SetADefaultAmountThroughInputAmountThenTakeItOut()
	{
		var panel = Open();
		// An amount of 2000 is clamped to 1000; entering 0 removes the default, and a right-click
		// on the row removes it too.
		SetAmount(panel, "m_InventoryList/1/button", "2000");
		Assert.Equal(1000, mItems.GetDefaultTravelItemAmount("baozi"));
		SetAmount(panel, "m_DefaultList/0/button", "4");
		Assert.Equal("包子 4", Rows(panel, "m_DefaultList"));
		SetAmount(panel, "m_DefaultList/0/button", "0");
		Assert.False(mItems.IsDefaultTravelItem("baozi"));
		Assert.Equal("", Rows(panel, "m_DefaultList"));

		SetAmount(panel, "m_InventoryList/2/button", "2");
		panel.mContainer["m_DefaultList/0/button"].GetComponent<UIRightClickListener>().OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right });
		Assert.Equal("", Rows(panel, "m_DefaultList"));
		Assert.Equal("铁剑 2, 包子 30, 干粮 4, 金创药 5", Rows(panel, "m_InventoryList"));
	}

	[Fact]
	public void DefaultRowsWarnWhenTheVaultHoldsFewer()
	{
		// The warning shows only when the default amount exceeds what the vault holds: 31 against
		// 30, but not 4 against 4.
		mItems.SetDefaultTravelItem("baozi", 31);
		mItems.SetDefaultTravelItem("ganliang", 4);
		Assert.Equal("包子 31!, 干粮 4", Rows(Open(), "m_DefaultList", "warn"));
	}

	[Fact]
	public void WeightTurnsRedOnlyAboveCapacity()
	{
		// A weight equal to the capacity (50) stays white; only 52, above it, turns red.
		var panel = Open(10, 50);
		var weight = panel.mContainer["m_CurrentWeightText"].TextMeshProUGUI;
		SetAmount(panel, "m_InventoryList/2/button", "20");
		Assert.Equal(("50", Color.white), (weight.text, weight.color));
		SetAmount(panel, "m_DefaultList/0/button", "21");
		Assert.Equal(("52", Color.red), (weight.text, weight.color));
	}

	[Fact]
	public void CloseReturnsTheFiltersClearsTheListsAndTellsTravelPreparation()
	{
		// Closing must send the update event once, reset both filters, empty both lists and clear
		// the DisableMouse1 flag set by the pointer entering.
		int sent = 0;
		Action onSent = () => sent++;
		EventDispatcher.AddListener(Events.EventType.TravelPrepare_UpdateDefaultItems, onSent);
		mItems.SetDefaultTravelItem("baozi", 1);
		var panel = Open();
		panel.mContainer["m_InventoryToggleList/1"].Toggle.isOn = true;
		panel.mContainer["m_BackpackFilterUI/m_KeywordInput"].TMP_InputField.onEndEdit.Invoke("x");
		panel.mContainer["m_UIEnterExitListener"].transform.GetComponent<UIEnterExitListener>().OnPointerEnter(new PointerEventData());
		Assert.True(GameTempValue.DisableMouse1);
		Click(panel, "CloseBtn");
		Assert.False(GameTempValue.DisableMouse1);
		EventDispatcher.RemoveListener("TravelPrepare_UpdateDefaultItems", onSent);
		Assert.Equal(1, sent);
		Assert.Equal("", Rows(panel, "m_InventoryList") + Rows(panel, "m_DefaultList"));
		var filters = new[] { mItems.GetItemFilter(), mItems.GetItemFilter() };
		Assert.All(filters, f => Assert.True(f.ItemType == -1 && f.Keyword == null));
	}

	[Fact]
	public void HostSetsAndClearsADefaultItem()
	{
		// Host script setting 45 baozi then right-clicking the row: the first dump shows the row
		// with its warning and red weight 55, and the dump after the right-click no longer lists
		// it.
		string printed = HostTests.RunHost("open DefaultTravelItems 10 50\nclick m_InventoryList/1/button\ntype AmountInput 45\nclick ConfirmBtn\nshow\nrclick m_DefaultList/0/button\nshow\nquit\n");
		Assert.Contains("  m_DefaultList/0/Name: 包子\n  m_DefaultList/0/Amount: 45\n  m_DefaultList/0/warn\n", printed);
		Assert.Contains("m_CurrentWeightText: 55 RGBA(1.000, 0.000, 0.000, 1.000)\n", printed);
		Assert.EndsWith("clicked m_DefaultList/0/button\n", printed.Substring(0, printed.LastIndexOf("[DefaultTravelItems]")));
		Assert.DoesNotContain("m_DefaultList/0", printed.Substring(printed.LastIndexOf("[DefaultTravelItems]")));
	}
}
