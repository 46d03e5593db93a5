/*
 * Drives the school-creation panel through its UI: clicks go through IPointerClickHandler, keys
 * through Input.Press plus one engine step, and private panel state is read by reflection. The
 * constructor destroys any UI manager left over, starts a new game and opens the panel; Dispose
 * destroys the UI again, so each test gets a fresh panel. Later tests follow the flow into the
 * portrait editor, prompts and prologue, checking what confirming writes into the character, item,
 * map, social, school and archive models.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CreateSchoolTests : System.IDisposable
{
	readonly PanelCreateSchool mPanel;

	public CreateSchoolTests()
	{
		// The old UI is destroyed before the new game so the panel opens on a fresh UI manager.
		Object.Destroy(UIManager.Instance.gameObject);
		TestGame.NewGame();
		mPanel = (PanelCreateSchool)UIManager.Instance.OpenUnique(PanelEnum.CreateSchool);
	}

	public void Dispose() { Object.Destroy(UIManager.Instance.gameObject); }

	/// <summary>
	/// Reads a non-public instance field by name; if the field is renamed, GetField returns null
	/// and the call throws.
	/// </summary>
	T Field<T>(string name) => (T)typeof(PanelCreateSchool).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mPanel);
	List<Character> Chrs => Field<List<Character>>("ChrDatas");
	int Index => Field<int>("ChrIndex");
	/// <summary>
	/// Remaining points of the candidate selected by ChrIndex, not of candidate 0.
	/// </summary>
	int Points => Field<List<int>>("RemainPoints")[Index];
	string Text(string path) => mPanel.mContainer[path].TextMeshProUGUI.text;
	/// <summary>
	/// The most recently opened panel counts as the top one.
	/// </summary>
	static PanelBase Top => UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
	static void Click(PanelBase panel, string path) =>
		panel.mContainer[path].GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
	/// <summary>
	/// One 0.1 second step lets the engine process the key press.
	/// </summary>
	static void Key(KeyCode key) { Input.Press(key); EngineLoop.Step(0.1f); }
	/// <summary>
	/// Name pools that the random replacement names must come from.
	/// </summary>
	static readonly string[] Surnames = { "李", "王", "张", "赵", "陈" };
	static readonly string[] FemaleNames = { "若雪", "紫烟", "清荷" };

	[Fact]
	public void OpenRollsFiveCandidatesAndShowsTheLeader()
	{
		// The leader is 18 and the other four are 15; every candidate is registered in
		// CharacterModel, and the leader starts selected with strength 3 and 15 points.
		Assert.Equal(new[] { 18, 15, 15, 15, 15 }, Chrs.Select(c => c.Age));
		Assert.All(Chrs, c => Assert.Same(c, CharacterModel.Instance.GetChrByID(c.ID)));
		Assert.Equal((0, 15, 3), (Index, Points, Chrs[0].GetCurrentValue(CharacterPropertyType.Strength)));
		Assert.Equal(Text("CharacterList/0/Name"), mPanel.mSurnameInputField.text + mPanel.mPersonalNameInputField.text);
		Assert.Equal(8, Chrs[1].MartialSkills.Count);
		Assert.Equal(60, Chrs[1].MartialSkills.Values.Sum(s => s.Lvl));
	}

	[Fact]
	public void SelectingACandidateShowsIt()
	{
		// Selecting candidate 2 switches the index, its points (10) and the name fields to that
		// candidate.
		Click(mPanel, "CharacterList/2");
		Assert.Equal((2, 10), (Index, Points));
		Assert.Equal(Text("CharacterList/2/Name"), mPanel.mSurnameInputField.text + mPanel.mPersonalNameInputField.text);
		Assert.EndsWith(" 15", Text("root/bg/ContentRoot/BaseRoot/ImageItem/Text"));
	}

	[Fact]
	public void EmptyOrFilteredNamesAreReplaced()
	{
		// An empty surname is replaced from the pool, and a filtered personal name is replaced
		// too; an accepted name goes straight into the list row.
		mPanel.mSurnameInputField.onEndEdit.Invoke("");
		Assert.Contains(mPanel.mSurnameInputField.text, Surnames);
		mPanel.mPersonalNameInputField.onEndEdit.Invoke("坏蛋");
		Assert.NotEqual("坏蛋", mPanel.mPersonalNameInputField.text);
		mPanel.mPersonalNameInputField.onEndEdit.Invoke("小明");
		Assert.Equal(mPanel.mSurnameInputField.text + "小明", Text("CharacterList/0/Name"));
	}

	[Fact]
	public void GenderSwitchRenamesRepaintsAndRerollsAnExcludingBackground()
	{
		var chr = Chrs[0];
		chr.Gender = 0;
		chr.characterSettings[0].index = "hunter";
		// The toggle is first set to false without notifying, so setting it to true always fires
		// the change event.
		mPanel.FemaleToggle.SetIsOnWithoutNotify(false);
		mPanel.FemaleToggle.isOn = true;
		// Switching to female sets gender 1, picks a female name, repaints the portrait label and
		// rerolls the "hunter" background into one that suits gender 1.
		Assert.Equal(1, chr.Gender);
		Assert.Contains(mPanel.mPersonalNameInputField.text, FemaleNames);
		Assert.StartsWith("1:", Text("root/bg/ContentRoot/BaseRoot/ImageItem/Text"));
		Assert.NotEqual("hunter", chr.characterSettings[0].index);
		Assert.True(CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index).SuitsGender(1));
	}

	[Fact]
	public void NatureToggleSetsIt()
	{
		// Picks the next of the five natures, wrapping 4 to 0.
		int other = (Chrs[0].Nature + 1) % 5;
		Click(mPanel, "NatureList/" + other);
		Assert.Equal(other, Chrs[0].Nature);
	}

	[Fact]
	public void TalentPointsMoveWithinLimits()
	{
		// Minus starts disabled at the base value; one Add moves a point from 15 to 14, and after
		// seven more, strength 10 with 8 points left is the cap where Add disables.
		Assert.False(mPanel.mContainer["PropertyList/0/MinusBtn"].Button.interactable);
		Click(mPanel, "PropertyList/0/AddBtn");
		Assert.Equal((4, 14, "14"), (Chrs[0].GetCurrentValue(CharacterPropertyType.Strength), Points, Text("root/bg/ContentRoot/PropertyRoot/PropertyRoot/PointRoot/ValueRoot/bg/Value")));
		Click(mPanel, "PropertyList/0/MinusBtn");
		Assert.Equal((3, 15), (Chrs[0].GetCurrentValue(CharacterPropertyType.Strength), Points));
		for (int i = 0; i < 7; i++)
			Click(mPanel, "PropertyList/0/AddBtn");
		Assert.Equal((10, 8), (Chrs[0].GetCurrentValue(CharacterPropertyType.Strength), Points));
		Assert.False(mPanel.mContainer["PropertyList/0/AddBtn"].Button.interactable);
	}

	[Fact]
	public void RerollKeepsNamesGenderPointsAndMartialLevels()
	{
		var chr = Chrs[0];
		// A point is spent on Constitution before rerolling so the test can check that the spent
		// point survives.
		Click(mPanel, "PropertyList/1/AddBtn");
		string name = Text("CharacterList/0/Name");
		var kept = (chr.Gender, Points, chr.GetCurrentValue(CharacterPropertyType.Constitution), string.Join(",", chr.MartialSkills.Values.Select(s => s.Lvl)));
		// The four sets collect backgrounds, natures, characteristics and knowledge skills; after
		// 30 rerolls each must have seen more than one value, while gender, points, constitution,
		// martial levels and name stay the same.
		var seen = new HashSet<string>[4].Select(_ => new HashSet<string>()).ToArray();
		for (int i = 0; i < 30; i++)
		{
			Click(mPanel, "RandomBtn");
			seen[0].Add(chr.characterSettings[0].index);
			seen[1].Add(chr.Nature.ToString());
			seen[2].Add(string.Join(",", chr.Characteristics));
			seen[3].Add(string.Join(",", chr.KnowledgeSkills.Values.Select(k => k.ID + k.Lvl)));
		}
		Assert.All(seen, s => Assert.True(s.Count > 1));
		Assert.Equal(kept, (chr.Gender, Points, chr.GetCurrentValue(CharacterPropertyType.Constitution), string.Join(",", chr.MartialSkills.Values.Select(s => s.Lvl))));
		Assert.Equal(name, Text("CharacterList/0/Name"));
	}

	[Fact]
	public void PortraitIsEditedThroughCharacterImageConfig()
	{
		var before = Field<List<CharacterImageSet>>("ChrImageSets")[0];
		int part = before.Parts[0];
		Click(mPanel, "root/bg/ContentRoot/BaseRoot/ImageItem");
		var config = Top;
		Assert.IsType<PanelCharacterImageConfig>(config);
		// The editor works on a copy: Next leaves the panel's set unchanged until Confirm, which
		// stores a set with part 0 advanced modulo 3 and returns to this panel.
		Click(config, "PartList/0/NextBtn");
		Assert.Equal(part, before.Parts[0]);
		Click(config, "ConfirmBtn");
		var after = Field<List<CharacterImageSet>>("ChrImageSets")[0];
		Assert.Equal(((part + 1) % 3, mPanel), (after.Parts[0], Top));
		Assert.StartsWith(after.ToString(), Text("root/bg/ContentRoot/BaseRoot/ImageItem/Text"));
	}

	[Fact]
	public void SchoolDialogOpensAndCloses()
	{
		// Finish opens the school dialog; Escape closes it, Return reopens it and Cancel closes
		// it.
		Click(mPanel, "FinishBtn");
		Assert.True(mPanel.mContainer["SchoolInfoRoot"].Active);
		Key(KeyCode.Escape);
		Assert.False(mPanel.mContainer["SchoolInfoRoot"].Active);
		Key(KeyCode.Return);
		Assert.True(mPanel.mContainer["SchoolInfoRoot"].Active);
		Click(mPanel, "CancelBtn");
		Assert.False(mPanel.mContainer["SchoolInfoRoot"].Active);
	}

	[Fact]
	public void SchoolNameOfAFamilyIsRefusedAndAFilteredOneReset()
	{
		Click(mPanel, "FinishBtn");
		// A name taken by a family shows the SchoolNameExist warning, and Confirm then opens
		// nothing. A filtered name resets the field to "云门" and hides the warning.
		mPanel.mSchoolNameInputField.onEndEdit.Invoke("唐门");
		Assert.True(mPanel.mContainer["SchoolNameExist"].Active);
		Click(mPanel, "ConfirmBtn");
		Assert.Equal(mPanel, Top);
		mPanel.mSchoolNameInputField.text = "坏蛋门";
		mPanel.mSchoolNameInputField.onEndEdit.Invoke("坏蛋门");
		Assert.Equal(("云门", false), (mPanel.mSchoolNameInputField.text, mPanel.mContainer["SchoolNameExist"].Active));
	}

	[Fact]
	public void ChosenDifficultyIsTheSchools()
	{
		Click(mPanel, "FinishBtn");
		// The third level toggle sets Hard directly in SchoolModel.
		Click(mPanel, "LevelList/2/Toggle");
		Assert.Equal(GameDifficulty.Hard, SchoolModel.Instance.mUserData.Difficulty);
	}

	[Fact]
	public void ConfirmRegistersTheSchoolAndThePrologueStartsTheGame()
	{
		// The candidate list is copied before confirming, so the asserts keep working after the
		// panel is gone.
		var chrs = Chrs.ToList();
		Click(mPanel, "FinishBtn");
		mPanel.mSchoolNameInputField.onEndEdit.Invoke(mPanel.mSchoolNameInputField.text = "青城");
		Click(mPanel, "LevelList/1/Toggle");
		Click(mPanel, "ConfirmBtn");
		// Confirm first asks through a prompt; Yes registers the school and opens the prologue.
		Assert.IsType<PanelPrompt>(Top);
		Click(Top, "YesBtn");
		var chrModel = CharacterModel.Instance;
		Assert.Equal(chrs[0].ID, chrModel.mUserData.LeaderChrID);
		Assert.All(chrs, c => Assert.Contains(c.ID, chrModel.mUserData.PlayerChrIDList));
		// Every candidate wears an iron sword and cloth robe whose WearerID is that candidate.
		Assert.All(chrs, c => Assert.Equal(("tiejian", "bupao", c.ID), (ItemModel.Instance.GetItemDataByID(c.EquipMap[0]).InfoID,
			ItemModel.Instance.GetItemDataByID(c.EquipMap[1]).InfoID, ItemModel.Instance.GetItemDataByID(c.EquipMap[0]).GetProperty(ItemProperty.WearerID))));
		// The four non-leader candidates become followers in the gate region, in candidate order.
		var region = MapModel.Instance.mUserData.MapDataMap["initialmap0"].RegionDataDict["gate"].EntityIDList;
		Assert.Equal(4, region.Count);
		Assert.All(region, id => Assert.True(MapEntityModel.Instance.IsFollower(id)));
		Assert.Equal(chrs.Skip(1).Select(c => c.ID), region.Select(id => MapEntityModel.Instance.GetEntityData(id).TargetID));
		Assert.Equal("青城弟子", chrs[1].CustomTitle);
		foreach (var a in chrs)
			foreach (var b in chrs.Where(b => b != a))
				Assert.Equal(100000, SocialContactModel.Instance.GetSocialData(a.ID).GetImpression(b.ID));
		Assert.Equal(("青城", GameDifficulty.Normal), (SchoolModel.Instance.mUserData.SchoolName, SchoolModel.Instance.mUserData.Difficulty));
		var archive = ArchiveModel.Instance.CurArchiveData;
		Assert.Equal(("青城", chrs[0].GetName(), GameDifficulty.Normal, 2), (archive.SchoolName, archive.LeaderName, archive.Difficulty, archive.FixVersion));
		Assert.IsType<PanelPrologue>(Top);
		Assert.True(TriggerModel.Instance.IsTriggerEnabled("GameStart"));
		// Two Return presses finish the prologue, which disables "GameStart", moves the player to
		// the gate of initialmap0, starts quest newgame0 at stage 0 and dispatches the leader.
		Key(KeyCode.Return);
		Key(KeyCode.Return);
		Assert.False(TriggerModel.Instance.IsTriggerEnabled("GameStart"));
		Assert.Equal(("initialmap0", "gate"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
		Assert.Equal(0, QuestModel.Instance.mQuestStageMap["newgame0"]);
		Assert.Contains(chrs[0].ID, MapModel.Instance.mUserData.DispatchedChrIDList);
	}

	[Fact]
	public void QuitEndsTheGameAndEscapeAsksFirst()
	{
		// Escape asks first: No keeps the panel and the game running, and Yes quits. CloseBtn
		// quits without asking. Application.isPlaying is set back each time because the flag is
		// shared by every test.
		Key(KeyCode.Escape);
		Assert.IsType<PanelPrompt>(Top);
		Click(Top, "NoBtn");
		Assert.Equal((mPanel, true), (Top, Application.isPlaying));
		Key(KeyCode.Escape);
		Click(Top, "YesBtn");
		Assert.False(Application.isPlaying);
		Application.isPlaying = true;
		Click(mPanel, "CloseBtn");
		Assert.False(Application.isPlaying);
		Application.isPlaying = true;
	}

	[Fact]
	public void HostPlaysTheNewGameScreen()
	{
		// The UI is destroyed so the host script opens its own panel; the printed dump must show
		// the map screen at the gate with no errors.
		Object.Destroy(UIManager.Instance.gameObject);
		string printed = HostTests.RunHost("open CreateSchool\nclick FinishBtn\ntype mSchoolNameInputField 青城\nclick ConfirmBtn\nclick YesBtn\nkey Return\nkey Return\nshow\nquit\n");
		Assert.DoesNotContain("error", printed);
		Assert.Contains("  MapNameText: 云门山\n  CellList\n  CellList/0\n", printed);
		Assert.Contains("  CellList/0/MapMarkRoot/PlayerPosition\n  CellList/0/Name: 山门\n  CellList/0/Mode: Current\n", printed);
		Assert.Contains("[Region]\n  NameText: 山门\n  DirectionList\n  DirectionList/0\n  DirectionList/0/Text: ↑\n", printed);
		Assert.Equal(("青城", "initialmap0"), (SchoolModel.Instance.mUserData.SchoolName, MapModel.Instance.mUserData.CurMapID));
	}
}
