/*
 * Drives the dialog panel through UIManager the way game code opens it, checking the queue of
 * dialogs, token substitution in the text, portraits, button maps, the countdown and the handling
 * of each dialog type. Each test starts from TestGame.NewGame with character 105 as leader, and
 * Dispose destroys the UIManager object so the next test gets fresh panels. Open goes through
 * OpenUnique, so a later Open queues onto the panel already shown instead of making a new one. The
 * tests rely on this by reading every later dialog from the first panel returned.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PanelDialogTests : System.IDisposable
{
	public PanelDialogTests()
	{
		TestGame.NewGame();
		// The leader's name is what the [PLAYER] token turns into in the expected titles.
		CharacterModel.Instance.mUserData.LeaderChrID = 105;
	}

	public void Dispose() { Object.Destroy(UIManager.Instance.gameObject); }

	static PanelDialog Open(DialogData data) => (PanelDialog)UIManager.Instance.OpenUnique(PanelEnum.Dialog, data);

	/// <summary>
	/// Every dialog built here has both tokens in its content and the same two buttons, IDs 0 and
	/// 1.
	/// </summary>
	static DialogData Dialog(string id, DialogType type = DialogType.Custom, System.Action<int> callback = null, int chrID = 0) =>
		new DialogData { DialogID = id, Type = type, Content = "[ENTITY]拜见[PLAYER]", ChrID = chrID, Callback = callback, ButtonMap = new Dictionary<int, string> { { 0, "好" }, { 1, "不" } } };

	static string Text(PanelBase panel, string path) => panel.mContainer[path].TextMeshProUGUI.text;

	/// <summary>
	/// The handler is called directly with a blank PointerEventData, so no event system or raycast
	/// is involved.
	/// </summary>
	static void Click(PanelBase panel, string path) =>
		panel.mContainer[path].GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());

	[Fact]
	public void DialogsShowInTurnWithTextPortraitAndButtons()
	{
		var answers = new List<int>();
		// answers.Add is the callback, so answers collects the chosen button IDs in the order the
		// dialogs are answered.
		var panel = Open(Dialog("first", chrID: 103, callback: answers.Add));
		Open(new DialogData { DialogID = "second", Type = DialogType.Custom, Content = "second", Callback = answers.Add });
		// Button 7 is added to the queued dialog "second" before that dialog is on screen.
		EventDispatcher.Broadcast("Dialog.CreateButton", "second", 7, "走");
		// ChrID 103 fills [ENTITY] and shows the left portrait with that character's name, while
		// the leader fills [PLAYER].
		Assert.Equal(("掌柜拜见和尚", "掌柜", true), (Text(panel, "TitleText"), Text(panel, "LeftNameText"), panel.mContainer["root/LeftCharacterImageRoot"].Active));
		Assert.False(panel.mContainer["root/RightCharacterImageRoot"].Active);
		Assert.Equal(new[] { "好", "不" }, new[] { Text(panel, "ButtonList/0/Text"), Text(panel, "ButtonList/1/Text") });
		// Answering with button 1 ends the first dialog and brings up the queued one in the same
		// panel.
		Click(panel, "ButtonList/1");
		Assert.Equal(("second", "走"), (Text(panel, "TitleText"), Text(panel, "ButtonList/0/Text")));
		// The second dialog has only button 7, shown in slot 0, so slot 1 is hidden.
		Assert.False(panel.mContainer["ButtonList/1"].Active);
		// Selecting option index 0 sends button ID 7, and with the queue empty the panel closes.
		EventDispatcher.Broadcast("Dialog.OnSelectOption", 0);
		Assert.Equal(new[] { 1, 7 }, answers);
		Assert.False(panel.isOpen);
	}

	[Fact]
	public void EachDialogTypeHandsTheAnswerOn()
	{
		// Three dialogs of different types are queued, and each click answers the front one. The
		// Normal answer moves the player to town/inn, the Criminal answer is stored in AnswerMap,
		// and the RandomQuest answer moves the player to street.
		var panel = Open(Dialog("0_welcome", DialogType.Normal));
		Open(Dialog("thief", DialogType.Criminal));
		Open(Dialog("lostcat", DialogType.RandomQuest));
		Click(panel, "ButtonList/1");
		Assert.Equal(("town", "inn"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
		Click(panel, "ButtonList/0");
		Assert.Equal(0, CriminalModel.Instance.AnswerMap["thief"]);
		Click(panel, "ButtonList/0");
		Assert.Equal("street", MapModel.Instance.mUserData.CurRegionID);
		Assert.False(panel.isOpen);
	}

	[Fact]
	public void CountdownClicksTheDefaultButtonUnlessCovered()
	{
		var answers = new List<int>();
		var data = Dialog("timed", callback: answers.Add);
		data.Countdown = 2;
		data.DefaultBtnID = 1;
		var panel = Open(data);
		// While another panel covers the dialog, its countdown stands still, so three seconds pass
		// against a two-second countdown with no answer.
		var cover = UIManager.Instance.OpenUnique(PanelEnum.ItemDetail, "x");
		TestGame.Wait(3);
		Assert.Empty(answers);
		UIManager.Instance.Close(cover);
		TestGame.Wait(1);
		// One uncovered second out of two leaves the countdown bar half full.
		Assert.Equal(0.5f, panel.mContainer["CountdownSlider"].Image.fillAmount, 2);
		TestGame.Wait(1.1f);
		// At about 2.1 uncovered seconds the countdown runs out and clicks default button 1.
		Assert.Equal(new[] { 1 }, answers);
	}

	[Fact]
	public void PortraitClickOpensTheCharacterSheet()
	{
		var panel = Open(Dialog("first", chrID: 103));
		// Clicking the left portrait opens a new top panel whose text contains the portrait's
		// character ID.
		Click(panel, "root/LeftCharacterImageRoot/CharacterImage");
		var sheet = UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
		Assert.IsType<PanelStandIn>(sheet);
		Assert.Contains("103", Text(sheet, "Text"));
	}
}
