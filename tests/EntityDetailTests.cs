/*
 * Opens the entity detail panel the way the map opens it, by calling the map's interaction on an
 * entity, and checks what the panel shows and does. The constructor starts a new game, makes
 * character 103 the leader and a player character, and moves to the inn. Open takes the topmost
 * open panel as the detail panel. The small helpers read labels by container path, collect the
 * interaction row names, click a row and read the newest record. Each test gets a fresh instance,
 * and Dispose destroys the UI manager's object so no panel carries over to the next test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The entity detail panel, opened as the map's interaction with an entity opens it.
/// </summary>
public class EntityDetailTests : System.IDisposable
{
	/// <summary>
	/// Both are read in the constructor. mLeader starts at raw stamina 500000, so an interaction
	/// whose tip reads 5 leaves 495000 and one reading 50 takes a further 50000.
	/// </summary>
	readonly Character mLeader, mMonk;

	public EntityDetailTests()
	{
		TestGame.NewGame();
		var chars = CharacterModel.Instance;
		// The leader ID and the player list are set together, so 103 is both the leader and one of
		// the player's characters.
		chars.mUserData.LeaderChrID = 103;
		chars.mUserData.PlayerChrIDList.Add(103);
		mLeader = chars.GetChrByID(103);
		mLeader.SetStatRawValue(CharacterPropertyType.Stamina, 500000);
		mMonk = chars.GetChrByID(105);
		// Every test starts in the inn. A later move to the street region is the visible sign that
		// an interaction ran.
		MapModel.Instance.MoveTo("town", "inn");
		GameTempValue.IsOverture = false;
	}

	/// <summary>
	/// xUnit calls this after each test. Destroying the UI root drops every panel the test opened.
	/// </summary>
	public void Dispose() { Object.Destroy(UIManager.Instance.gameObject); }

	/// <summary>
	/// InteractWith opens the panel as a side effect, so the panel is found as the last entry of
	/// OpenPanels. If anything else opened on top, the cast throws.
	/// </summary>
	static PanelEntityDetail Open(string entityID)
	{
		MapModel.Instance.InteractWith(MapEntityModel.Instance.GetEntityData(entityID));
		return (PanelEntityDetail)UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
	}

	static string Text(PanelBase panel, string path) => panel.mContainer[path].TextMeshProUGUI.text;

	/// <summary>
	/// Row names are read in list order, so the numbered labels such as "[1]." come out in the same
	/// order the panel shows them.
	/// </summary>
	static List<string> Rows(PanelEntityDetail panel)
	{
		var rows = new List<string>();
		for (int i = 0; i < panel.mInteractionList.Count; i++)
			rows.Add(panel.mContainer[panel.mInteractionList.GetItem(i)]["Name"].TextMeshProUGUI.text);
		return rows;
	}

	/// <summary>
	/// The index counts from 0 over the displayed rows. When a quest row is present it is index 0
	/// and shifts the numbered rows down by one.
	/// </summary>
	static void ClickRow(PanelEntityDetail panel, int index) =>
		panel.mInteractionList.GetItem(index).GetComponent<UIInteraction>().OnPointerClick(new PointerEventData());

	/// <summary>
	/// Refusals and dialogue are checked through this, because they are written to the record list
	/// rather than the panel.
	/// </summary>
	static string LastRecord() => RecordModel.Instance.RecordList[RecordModel.Instance.RecordList.Count - 1].Value;

	[Fact]
	public void CharacterInfoShowsNameDescriptionAgeHealthRankEquipmentAndFeelings()
	{
		// The first vault item gets quality 1 and is equipped in slot 0. Its label then shows the
		// item name followed by the quality in parentheses.
		ItemModel.Instance.GetItemDataByID(ItemModel.Instance.Inventory[InventoryType.Vault].ItemIDList[0]).SetProperty(ItemProperty.Quality, 1);
		mMonk.EquipMap[0] = ItemModel.Instance.Inventory[InventoryType.Vault].ItemIDList[0];
		mMonk.CustomTitle = "住持";
		// An impression change of 45000 shows as "45%", and the hatred change of 12 shows as
		// "12%".
		SocialContactModel.Instance.ChangeImpression(105, 103, 45000);
		SocialContactModel.Instance.ChangeHatred(105, 103, 12, 0);
		var panel = Open("monk");
		Assert.Equal(new[] { "住持 和尚", "一位和尚正在念经。", "他40岁", "他身体健康", "他是不入流", "他没有穿衣服", "铁剑（精良）", "45%", "12%" }, new[] {
			Text(panel, "TitleText"), Text(panel, "Introduction"), Text(panel, "Age"), Text(panel, "Satus"), Text(panel, "RankText"),
			Text(panel, "NoClothMask"), Text(panel, "mEquipList/0"), Text(panel, "FavorDegreeText"), Text(panel, "HatredText") });
		Assert.True(panel.mContainer["CharacterInfo"].Active && panel.mContainer["FavorAndHatredRoot"].Active);
		// A corpse opens the same panel, but the age, character-info and feelings parts are all
		// hidden.
		panel = Open("corpse1");
		Assert.False(panel.mContainer["Age"].Active || panel.mContainer["FavorAndHatredRoot"].Active || panel.mContainer["CharacterInfo"].Active);
	}

	[Fact]
	public void InteractionsListQuestStagesGeneralAndSpecialOnesWithTheirTips()
	{
		// At stage 1 the quest row heads the list without a number. At stage 2 it is gone and the
		// chat row comes first.
		QuestModel.Instance.SetQuestStage("monkquest", 1);
		var panel = Open("monk");
		Assert.Equal(new[] { "【任务】请教佛法", "[1].闲聊", "[2].给予", "[3].询问", "[4].追求", "[5].邀请加入门派", "[6].上香" }, Rows(panel));
		// The tooltip text is read by hovering, which opens a tooltip panel. Rows whose Tips
		// object is inactive, like the quest row, give null.
		string Tip(int row)
		{
			var tip = panel.mContainer[panel.mInteractionList.GetItem(row)]["Tips"];
			return tip.Active ? Text(Hover(tip.ToolTip), "Text") : null;
		}
		// The pursue tip embeds counts taken from the model, so the expected string is built from
		// the same call.
		var (seen, all) = SocialContactModel.Instance.GetPursuePointsForLeader(mLeader, mMonk);
		Assert.Equal(new[] { null, "消耗体力5\n", "需要包子\n", "打听消息", "追求对方（" + seen + "/" + all + "）", "需要声望100", "消耗体力50\n·<indent=1em>积德行善</indent>" },
			new[] { Tip(0), Tip(1), Tip(2), Tip(3), Tip(4), Tip(5), Tip(6) });
		QuestModel.Instance.SetQuestStage("monkquest", 2);
		Assert.Equal("[1].闲聊", Rows(panel)[0]);
	}

	static PanelBase Hover(ToolTip tip)
	{
		tip.OnPointerEnter(new PointerEventData());
		return UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
	}

	[Fact]
	public void InteractionsRunByClickOrNumberUnlessRefused()
	{
		QuestModel.Instance.SetQuestStage("monkquest", 1);
		var panel = Open("monk");
		// While the player is teleporting, any row is refused with a record and nothing else
		// happens.
		MapModel.Instance.mUserData.State = MapPlayerState.Teleporting;
		ClickRow(panel, 1);
		Assert.Equal("现在无法交互", LastRecord());
		MapModel.Instance.mUserData.State = MapPlayerState.Idle;
		// The monk becomes a player character and is set to sleeping. The broadcast of 1 is
		// refused with a record, and the region stays the inn.
		CharacterModel.Instance.mUserData.PlayerChrIDList.Add(105);
		SchoolModel.Instance.GetWorkData(105).Dispatch = DispatchType.Sleeping;
		// The number refers to the row labelled [1], the chat row, not to list index 1, which is
		// the same row here only because the quest row takes index 0.
		EventDispatcher.Broadcast("EntityDetail.OnInteraction", 1);
		Assert.Equal(("对方正在睡觉", "inn"), (LastRecord(), MapModel.Instance.mUserData.CurRegionID));
		SchoolModel.Instance.GetWorkData(105).Dispatch = DispatchType.Idle;
		// The key press is read by the update loop, so the wait is needed before checking.
		// Pressing 1 runs chat: the region becomes the street and stamina drops by 5000.
		UnityEngine.Input.Press(UnityEngine.KeyCode.Alpha1);
		TestGame.Wait(0.1f);
		Assert.Equal(("street", 495000), (MapModel.Instance.mUserData.CurRegionID, mLeader.GetCurrentValue(CharacterPropertyType.Stamina)));
		// Returning to the inn keeps the next region check meaningful. The incense row then costs
		// 50000 more, leaving 445000.
		MapModel.Instance.MoveTo("town", "inn");
		ClickRow(panel, 6);
		Assert.Equal(("street", 445000), (MapModel.Instance.mUserData.CurRegionID, mLeader.GetCurrentValue(CharacterPropertyType.Stamina)));
		MapModel.Instance.MoveTo("town", "inn");
		// The quest row runs its own action, which also moves to the street.
		ClickRow(panel, 0);
		Assert.Equal("street", MapModel.Instance.mUserData.CurRegionID);
	}

	[Fact]
	public void GiveAsksOnlyForItemsThatExist()
	{
		var panel = Open("monk");
		var vault = ItemModel.Instance.Inventory[InventoryType.Vault];
		// With the vault empty, give is refused with a missing-item record. After one baozi is
		// added, the same click adds no record at all.
		vault.ItemIDList.Clear();
		ClickRow(panel, 1);
		Assert.Equal("缺少所需物品", LastRecord());
		var items = new List<ItemData>();
		ItemModel.Instance.GenerateItemDataFromInfo("baozi", items, 1, 0);
		vault.AddItem(items[0]);
		int before = RecordModel.Instance.RecordList.Count;
		ClickRow(panel, 1);
		Assert.Equal(before, RecordModel.Instance.RecordList.Count);
	}

	[Fact]
	public void ChaseIsTheLeadersPursuitRecordedOnBothSides()
	{
		var panel = Open("monk");
		// With no quest row, index 3 is pursue. The refusal is written both to the monk's
		// experience list and as a record on the leader's social data, with the monk's name as
		// argument.
		ClickRow(panel, 3);
		// Turning on the social tab turns the basic-info tab off, as the last assertion shows.
		panel.mContainer["SocialToggle"].Toggle.isOn = true;
		Assert.Equal("第1年1月1日，拒绝了掌柜的追求。", Text(panel, "mExperiencetemList/0"));
		Assert.Equal(("EntityChaseRefused", "和尚"), (SocialContactModel.Instance.GetSocialData(103).Records[^1].Text, SocialContactModel.Instance.GetSocialData(103).Records[^1].Args));
		Assert.False(panel.mContainer["BasicInfoToggle"].Toggle.isOn);
	}

	[Fact]
	public void InquiriesAndCustomListsThenBackAndClose()
	{
		var panel = Open("monk");
		// Ask replaces the list with the monk's questions and shows the back button.
		ClickRow(panel, 2);
		Assert.Equal(new[] { "[1].寺里有什么？" }, Rows(panel));
		Assert.True(panel.BackBtnTrans.gameObject.activeSelf);
		int before = RecordModel.Instance.RecordList.Count;
		ClickRow(panel, 0);
		// One question writes two records in a row, the question and then the answer, and it also
		// moves the player to the street.
		Assert.Equal(("你问和尚：寺里有什么？", "和尚说：后山有口井。\n", "street"), (RecordModel.Instance.RecordList[before].Value, RecordModel.Instance.RecordList[before + 1].Value, MapModel.Instance.mUserData.CurRegionID));
		object chosen = null;
		// SetArgs is static and acts on the open panel. It shows the prompt, labels each item with
		// the third delegate, and passes the clicked item to the fourth.
		PanelEntityDetail.SetArgs("选一个", new List<object> { 7, 9 }, o => "第" + o, o => chosen = o);
		Assert.Equal(new[] { "[1].第7", "[2].第9" }, Rows(panel));
		Assert.Equal("选一个", panel.InteractionText.text);
		ClickRow(panel, 1);
		Assert.Equal(9, chosen);
		// Each cancel goes back one level. The first cancel returns to the main list and hides the
		// back button; the second closes the panel.
		panel.OnCancel();
		Assert.Equal("[1].闲聊", Rows(panel)[0]);
		Assert.False(panel.BackBtnTrans.gameObject.activeSelf);
		panel.OnCancel();
		Assert.False(panel.isOpen);
	}

	[Fact]
	public void FeelingsDescriptionAndRecordsFollowTheirEvents()
	{
		var social = SocialContactModel.Instance.GetSocialData(105);
		// A record added before opening shows as entry 0. One added while the panel is open
		// appears as entry 1 without reopening.
		social.AddRecord("拜入少林");
		var panel = Open("monk");
		panel.mContainer["SocialToggle"].Toggle.isOn = true;
		Assert.Contains("拜入少林", Text(panel, "mExperiencetemList/0"));
		// Waiting 96 advances the game calendar by one day, as the next record's date shows.
		TestGame.Wait(96);
		social.AddRecord("EntityDied", "老方丈");
		Assert.Equal("第1年1月2日，老方丈死了", Text(panel, "mExperiencetemList/1"));
		SocialContactModel.Instance.ChangeImpression(105, 103, 20000);
		// Favour is redrawn only on this broadcast, while the hatred label follows the hatred
		// change with no broadcast.
		EventDispatcher.Broadcast("EntityDetail.UpdateFavor");
		Assert.Equal("20%", Text(panel, "FavorDegreeText"));
		SocialContactModel.Instance.ChangeHatred(105, 103, 30, 0);
		Assert.Equal("30%", Text(panel, "HatredText"));
		// "[ENTITY]" in a description is replaced by the entity's name. RefreshDesc with the
		// entity ID redraws the introduction.
		MapEntityModel.Instance.GetEntityData("monk").Desc = "[ENTITY]睡着了";
		EventDispatcher.Broadcast("EntityDetail.RefreshDesc", "monk");
		Assert.Equal("和尚睡着了", Text(panel, "Introduction"));
	}

	[Fact]
	public void PortraitClickOpensTheCharacterSheet()
	{
		var panel = Open("monk");
		// Clicking the portrait opens a character sheet on top. The sheet is read as the last open
		// panel.
		panel.mContainer["InfoRoot/CharacterInfo"].GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
		var sheet = UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
		Assert.Equal("[105] 105 Normal", Text(sheet, "Text"));
	}
}
