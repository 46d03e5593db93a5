/*
 * Runs the new-game screen where the player founds a school and edits its five starting members.
 * Init builds the static lists and wires every listener once. Show rolls five characters (the
 * first is the leader, the rest disciples) into parallel lists that share one index with the
 * character list items, and selecting an item sets ChrIndex and redraws the editor through
 * UpdateChrInfo. Finish opens the school-info overlay. Confirm checks the school name and unspent
 * points, then StartGame commits every character to the models, equips them, opens the prologue
 * and sets a fresh archive as current.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Custom;

using DG.Tweening;

using TMPro;

using UnityEngine;

using UnityEngine.Events;
using UnityEngine.UI;

public class PanelCreateSchool : PanelBase
{
	public InputField mSurnameInputField;
	public InputField mPersonalNameInputField;
	public InputField mSchoolNameInputField;

	public ItemList NatureList;
	public ItemList SkillItemList;
	public ItemList CharacterList;
	public ItemList CharacteristicList;
	public ItemList PropertyList;
	public ItemList LevelList;
	
	public Toggle MaleToggle;
	public Toggle FemaleToggle;

	/// <summary>
	/// Per-character avatar image sets, at the same index as ChrDatas, SurnameList,
	/// PersonalNameList, RemainPoints and the character list items.
	/// </summary>
	private List<CharacterImageSet> ChrImageSets = new List<CharacterImageSet>();

	/// <summary>
	/// Stays -1 until a character item's toggle handler runs; every listener that indexes the
	/// per-character lists relies on Show having selected item 0 first.
	/// </summary>
	private int ChrIndex = -1;
	private List<Character> ChrDatas = new List<Character>();
	private List<string> SurnameList = new List<string>();
	private List<string> PersonalNameList = new List<string>();
	/// <summary>
	/// Unspent talent points per character: Amount minus Min times the talent count at creation,
	/// raised by each minus click and lowered by each add click.
	/// </summary>
	private List<int> RemainPoints = new List<int>();
	/// <summary>
	/// Keyed by the instance ID of each property row's transform, so UpdateProperty can reach the
	/// row's UIPropertyItem from PropertyList.GetItem.
	/// </summary>
	private Dictionary<int, UIPropertyItem> UIPropertyItemMap = new Dictionary<int, UIPropertyItem>();

	private TransformContainer SettingContainer;

	private CharacterImageItem mCharacterImageItem;

	public override void Init(params object[] args)
	{
		// Holds the family-background description and its detail tooltip, which UpdateChrSetting
		// and UpdateChrSettingText rewrite.
		SettingContainer = mContainer["Setting"];
		// The name warning starts hidden, as in the prefab.
		mContainer["SchoolNameExist"].Active = false;

		CharacterList.Init();
		CharacteristicList.Init();

		// 初始化性格列表
		NatureList.Init();
		// Switch-off stays allowed while the lists are built; Show turns it off only after a
		// nature has been selected for the leader.
		mContainer[NatureList.transform].ToggleGroup.allowSwitchOff = true;
		// Builds one toggle per nature value 0 to 4; the list position equals the nature value,
		// which UpdateChrSetting uses to select the toggle with GetItem(chr.Nature).
		for (ChrNature nature = ChrNature.Frank; (int)nature < 5; nature++)
		{
			// Copied into a local so each toggle closure keeps its own nature value instead of
			// sharing the loop variable.
			int index = (int)nature;
			TransformContainer nItem = mContainer[NatureList.InstantiateItem()];
			// ChrIndex is read when the event fires, so the choice goes to whichever character is
			// selected at that moment.
			nItem.SetToggleOnValueChanged(isOn =>
			{
				if (isOn)
					ChrDatas[ChrIndex].Nature = index;
			});
			CharacterNature nData = CharacterModel.Instance.GetCharacterNature(index);
			string tName = Util.GetColorlessText(LocalizationManager.Instance.GetText(nData.NameID));
			nItem["Text"].TextMeshProUGUI.text = tName;
			nItem.ToolTip.Init(PanelEnum.ToolTip, LocalizationManager.Instance.GetText(nData.DescID));
		}

		mContainer["RandomBtn"].SetButtonOnClick(OnRandomBtn);
		mContainer["FinishBtn"].SetButtonOnClick(OnFinishBtn);
		mContainer["CloseBtn"].SetButtonOnClick(OnCloseBtn);
		mContainer["CancelBtn"].SetButtonOnClick(OnCancelBtn);
		mContainer["ConfirmBtn"].SetButtonOnClick(OnConfirmBtn);

		mSurnameInputField.onEndEdit.AddListener(value =>
		{
			// An empty entry is replaced with a generated surname rather than left blank.
			if (value.Length == 0)
			{
				mSurnameInputField.text = LocalizationManager.Instance.GenerateSurname();
				SurnameList[ChrIndex] = mSurnameInputField.text;
			}
			else
			{
				// A true result from the filter rejects the text, and a generated surname takes
				// its place.
				if (TextFilterManager.ApplyFilter(value, out string _))
				{
					SurnameList[ChrIndex] = LocalizationManager.Instance.GenerateSurname();
					mSurnameInputField.text = SurnameList[ChrIndex];
				}
				else
				{
					// Each part can pass alone while the joined full name fails, so the surname is
					// checked again together with the current personal name; on rejection both
					// parts are regenerated.
					if (TextFilterManager.ApplyFilter(value + mPersonalNameInputField.text, out string _))
					{
						SurnameList[ChrIndex] = LocalizationManager.Instance.GenerateSurname();
						PersonalNameList[ChrIndex] = LocalizationManager.Instance.GeneratePersonalName(ChrDatas[ChrIndex].Gender);
						mSurnameInputField.text = SurnameList[ChrIndex];
						mPersonalNameInputField.text = PersonalNameList[ChrIndex];
					}
					else
					{
						SurnameList[ChrIndex] = value;
					}
				}
			}

			// The list label and the background description both show the full name, so both are
			// refreshed after any change.
			mContainer[CharacterList.GetItem(ChrIndex)]["Name"].TextMeshProUGUI.text = SurnameList[ChrIndex] + PersonalNameList[ChrIndex];
			UpdateChrSettingText();
		});

		mPersonalNameInputField.onEndEdit.AddListener(value =>
		{
			// Mirrors the surname handler; the generated personal name depends on the character's
			// gender.
			var chr = ChrDatas[ChrIndex];
			if (value.Length == 0)
			{
				mPersonalNameInputField.text = LocalizationManager.Instance.GeneratePersonalName(chr.Gender);
				PersonalNameList[ChrIndex] = mPersonalNameInputField.text;
			}
			else
			{
				if (TextFilterManager.ApplyFilter(value, out string _))
				{
					PersonalNameList[ChrIndex] = LocalizationManager.Instance.GeneratePersonalName(chr.Gender);
					mPersonalNameInputField.text = PersonalNameList[ChrIndex];
				}
				else
				{
					// The joined full name is checked as well; on rejection both halves are
					// regenerated so neither stays paired with the rejected part.
					if (TextFilterManager.ApplyFilter(mSurnameInputField.text + value, out string _))
					{
						SurnameList[ChrIndex] = LocalizationManager.Instance.GenerateSurname();
						PersonalNameList[ChrIndex] = LocalizationManager.Instance.GeneratePersonalName(chr.Gender);
						mSurnameInputField.text = SurnameList[ChrIndex];
						mPersonalNameInputField.text = PersonalNameList[ChrIndex];
					}
					else
					{
						PersonalNameList[ChrIndex] = value;
					}
				}
			}

			mContainer[CharacterList.GetItem(ChrIndex)]["Name"].TextMeshProUGUI.text = SurnameList[ChrIndex] + PersonalNameList[ChrIndex];
			UpdateChrSettingText();

		});

		// Does nothing when the gender is unchanged. On a change it regenerates the names and
		// avatar because both depend on gender.
		MaleToggle.onValueChanged.AddListener(isOn =>
		{
			if (isOn)
			{
				var chr = ChrDatas[ChrIndex];
				if (chr.Gender != (int)GenderType.Male)
				{
					chr.Gender = (int)GenderType.Male;
					SurnameList[ChrIndex] = LocalizationManager.Instance.GenerateSurname();
					PersonalNameList[ChrIndex] = LocalizationManager.Instance.GeneratePersonalName(chr.Gender);
					mContainer[CharacterList.GetItem(ChrIndex)]["Name"].TextMeshProUGUI.text = SurnameList[ChrIndex] + PersonalNameList[ChrIndex];
					mSurnameInputField.text = SurnameList[ChrIndex];
					mPersonalNameInputField.text = PersonalNameList[ChrIndex];
					ChrImageSets[ChrIndex] = CharacterImageSet.GetRandom(chr.Gender);
					// The equipped social-slot item, if any, is passed on so the portrait can draw
					// it; a missing item passes null.
					chr.TryGetEquipItem((int)SkillCategory.Socal, out ItemData itemData);
					mCharacterImageItem.SetCharacterImageSet(ChrImageSets[ChrIndex], itemData?.InfoID, chr.GetRealAge());
					// characterSettings[0] is always the Family setting, because Show adds it
					// before the Experience setting.
					var chrSetting = CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
					// A background that requires the other gender is rerolled. Passing true also
					// rerolls nature and characteristics. When the background fits, only the
					// description text is rewritten with the new name and pronoun.
					if (chrSetting.GenderFlag == (int)GenderRequirement.Female)
						UpdateChrSetting(true);
					else
						UpdateChrSettingText();
				}
			}
		});

		// Same flow as the male toggle with the genders swapped.
		FemaleToggle.onValueChanged.AddListener(isOn =>
		{
			if (isOn)
			{
				var chr = ChrDatas[ChrIndex];
				if (chr.Gender != (int)GenderType.Female)
				{
					chr.Gender = (int)GenderType.Female;
					SurnameList[ChrIndex] = LocalizationManager.Instance.GenerateSurname();
					PersonalNameList[ChrIndex] = LocalizationManager.Instance.GeneratePersonalName(chr.Gender);
					mContainer[CharacterList.GetItem(ChrIndex)]["Name"].TextMeshProUGUI.text = SurnameList[ChrIndex] + PersonalNameList[ChrIndex];
					mSurnameInputField.text = SurnameList[ChrIndex];
					mPersonalNameInputField.text = PersonalNameList[ChrIndex];
					ChrImageSets[ChrIndex] = CharacterImageSet.GetRandom(chr.Gender);
					chr.TryGetEquipItem((int)SkillCategory.Socal, out ItemData itemData);
					mCharacterImageItem.SetCharacterImageSet(ChrImageSets[ChrIndex], itemData?.InfoID, chr.GetRealAge());
					var chrSetting = CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
					if (chrSetting.GenderFlag == (int)GenderRequirement.Male)
						UpdateChrSetting(true);
					else
						UpdateChrSettingText();
				}
			}
		});

		// 门派名输入框
		mSchoolNameInputField.onEndEdit.AddListener(value =>
		{
			// Only alliances flagged IsFamily count, and names are compared exactly, so a name
			// differing only by case is not a match.
			var existed = false;
			foreach (var kv in AllianceModel.Instance.GetAllAllianceInfo())
			{
				var alliance = kv.Value;
				if (alliance.IsFamily)
				{
					var name = alliance.GetName();
					if (string.Equals(name, value))
					{
						existed = true;
						break;
					}
				}
			}

			// A rejected name falls back to the default school name. The existence result above
			// still reflects the typed value.
			if (TextFilterManager.ApplyFilter(mSchoolNameInputField.text, out string _))
				mSchoolNameInputField.text = "云门";

			// This warning flag is what OnConfirmBtn reads to block starting the game.
			mContainer["SchoolNameExist"].Active = existed;
		});

		SkillItemList.Init();
		{
			// One row per school knowledge ID, in list order, so UpdateSkill can address rows by
			// the same index.
			for (int i = 0; i < KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList.Count; i++)
			{
				KnowledgeSkillInfo kInfo = KnowledgeModel.Instance.GetKnowledgeInfoByID(KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList[i]);
				TransformContainer sItem = mContainer[SkillItemList.InstantiateItem()];
				// Shows the first two characters of the name; a name shorter than two characters
				// makes Substring throw ArgumentOutOfRangeException.
				sItem["Name"].TextMeshProUGUI.text = kInfo.GetName().Substring(0, 2);
				sItem["Name"].ToolTip.InitFixedPositionPanel(PanelEnum.KnowledgeInfo, kInfo);
			}

		}

		PropertyList.Init();
		{
			// Rows follow TalentPropertyList order. UpdateProperty and UpdatePropertyButton both
			// rely on row i matching TalentPropertyList[i].
			for (int i = 0; i < CharacterModel.Instance.mGameData.TalentPropertyList.Count; i++)
			{
				int index = i;
				CharacterPropertyType prop = CharacterModel.Instance.mGameData.TalentPropertyList[i];
				TransformContainer pItem = mContainer[PropertyList.InstantiateItem()];
				CharacterProperty cp = CharacterModel.Instance.GetPropertyInfo(prop);
				var uiItem = pItem["Name"].GetComponent<UIPropertyItem>();
				UIPropertyItemMap[pItem.transform.GetInstanceID()] = uiItem;
				uiItem.ChrProperty = prop;
				uiItem.ChrID = -1;
				uiItem.Init(PanelEnum.PropertyDetail);
				pItem["Name"].TextMeshProUGUI.text = cp.GetName();
				// Starts disabled; UpdatePropertyButton sets the real state once a character is
				// selected.
				pItem["MinusBtn"].Button.interactable = false;
				// Moves one point from the property back into the pool. The button is only enabled
				// above the point set's Min, so the value never drops below it.
				pItem["MinusBtn"].SetButtonOnClick(() =>
				{
					Character chr = ChrDatas[ChrIndex];
					int value = chr.GetCurrentValue(prop);
					chr.SetStatRawValue(prop, value - 1);
					RemainPoints[ChrIndex] += 1;
					mContainer["root/bg/ContentRoot/PropertyRoot/PropertyRoot/PointRoot/ValueRoot/bg/Value"].TextMeshProUGUI.SetText("{0}", RemainPoints[ChrIndex]);
					UpdateProperty(index);
					UpdatePropertyButton();
				});
				// Spends one pool point on the property. It is only enabled while the value is
				// below Max and points remain, so RemainPoints does not go negative through these
				// buttons.
				pItem["AddBtn"].SetButtonOnClick(() =>
				{
					Character chr = ChrDatas[ChrIndex];
					int value = chr.GetCurrentValue(prop);
					chr.SetStatRawValue(prop, value + 1);
					RemainPoints[ChrIndex] -= 1;
					mContainer["root/bg/ContentRoot/PropertyRoot/PropertyRoot/PointRoot/ValueRoot/bg/Value"].TextMeshProUGUI.SetText("{0}", RemainPoints[ChrIndex]);
					UpdateProperty(index);
					UpdatePropertyButton();
				});
			}
		}

		// Moves the remaining-points row after the property rows just instantiated, so it is drawn
		// at the end of the list.
		mContainer["root/bg/ContentRoot/PropertyRoot/PropertyRoot/PointRoot"].rectTransform.SetAsLastSibling();

		// Clicking the portrait opens the image editor for the selected character; the callback
		// stores the chosen set and redraws the portrait with the current social item and age.
		Action avatarAction = () =>
		{
			Action<CharacterImageSet> callback = (imageSet) =>
			{
				ChrImageSets[ChrIndex] = imageSet;
				ChrDatas[ChrIndex].TryGetEquipItem((int)SkillCategory.Socal, out ItemData itemData);
				mCharacterImageItem.SetCharacterImageSet(imageSet, itemData?.InfoID, ChrDatas[ChrIndex].GetRealAge());
			};

			UIManager.Instance.OpenUnique(PanelEnum.CharacterImageConfig, ChrImageSets[ChrIndex].CloneObject(), callback, ChrDatas[ChrIndex].GetRealAge());
		};
		mCharacterImageItem = CharacterImageItem.Get(transform.Find("root/bg/ContentRoot/BaseRoot/ImageItem"), 0.5f, avatarAction);
	}

	public override void Refresh(params object[] args)
	{
	}

	public override void Show(params object[] args)
	{
		// 默认门派名
		mSchoolNameInputField.text = "云门";
		// Starts from an empty character list before five fresh members are rolled.
		CharacterList.Clear();

		CharacterInfo cInfo = CharacterModel.Instance.GetChrInfoByID(CharacterModel.Instance.mGameData.PlayerChrInfoID);
		// Builds exactly five members. Index 0 is the leader; indexes 1 to 4 are disciples.
		for (int i = 0; i < 5; i++)
		{
			int index = i;
			TransformContainer chrItem = mContainer[CharacterList.InstantiateItem()];
			Character chr = Character.Construct(CharacterModel.Instance.mGameData.PlayerChrInfoID);
			// Random.Range with int bounds excludes the maximum, so gender is 0 or 1. Nature below
			// is 0 to 4 in the same way.
			chr.Gender = UnityEngine.Random.Range(0, 2);
			chr.Alliance = cInfo.AllianceID;
			chr.KnowledgeSkills = new Dictionary<string, KnowledgeSkillData>();

			// The character is registered in the user character map right away, before it is added
			// as a player character in StartGame.
			CharacterModel.Instance.mUserData.ChrMap[chr.ID] = chr;
			chr.playerData = new PlayerCharacterData();
			chr.Init();
			foreach (KeyValuePair<int, int> kv in CharacterModel.Instance.mGameData.DefaultPlayerPropertyMap)
			{
				chr.GetStat((CharacterPropertyType)kv.Key).SetBaseValue(kv.Value);
			}

			ChrDatas.Add(chr);
			ChrImageSets.Add(CharacterImageSet.GetRandom(chr.Gender));
			SurnameList.Add(LocalizationManager.Instance.GenerateSurname());
			PersonalNameList.Add(LocalizationManager.Instance.GeneratePersonalName(chr.Gender));
			// The Family setting must be added first: every later lookup reads it as
			// characterSettings[0].
			chr.AddCharacterSetting(new CharacterSettingData() { type = ChrSettingType.Family, index = CharacterModel.Instance.GetRandomChrSettingID(ChrSettingType.Family, chr.Gender, ChrSettingUsage.Begining) });
			chr.Nature = UnityEngine.Random.Range(0, 5);

			CharacterPointInfo propertyPointInfo;
			CharacterPointInfo knowledgePointInfo;
			CharacterPointInfo martialPointInfo;
			// The leader gets age 18, Experience setting 0 and LeaderPointsSet; disciples get age
			// 15, Experience setting 2 and DisciplePointsSet. In both sets, entry 0 is talent
			// points, entry 1 knowledge and entry 2 martial skills.
			if (i == 0)
			{
				chr.Age = 18;
				chr.AddCharacterSetting(new CharacterSettingData() { type = ChrSettingType.Experience, index = "0" });
				propertyPointInfo = SchoolModel.Instance.mGameData.LeaderPointsSet[0];
				knowledgePointInfo = SchoolModel.Instance.mGameData.LeaderPointsSet[1];
				martialPointInfo = SchoolModel.Instance.mGameData.LeaderPointsSet[2];
				chrItem["LeaderFlag"].Active = true;
			}
			else
			{
				chr.Age = 15;
				chr.AddCharacterSetting(new CharacterSettingData() { type = ChrSettingType.Experience, index = "2" });
				propertyPointInfo = SchoolModel.Instance.mGameData.DisciplePointsSet[0];
				knowledgePointInfo = SchoolModel.Instance.mGameData.DisciplePointsSet[1];
				martialPointInfo = SchoolModel.Instance.mGameData.DisciplePointsSet[2];
				chrItem["LeaderFlag"].Active = false;
			}

			chr.SetLifeSpan();
			// Every talent property starts at the set's Min; the rest of Amount goes into
			// RemainPoints. For example, Amount 30 with Min 3 and 5 talents leaves 30 - 15 = 15
			// points.
			for (int p = 0; p < CharacterModel.Instance.mGameData.TalentPropertyList.Count; ++p)
			{
				CharacterPropertyType pType = CharacterModel.Instance.mGameData.TalentPropertyList[p];
				chr.GetStat(pType).SetCurrentRawValue(propertyPointInfo.Min);
			}

			RemainPoints.Add(propertyPointInfo.Amount - propertyPointInfo.Min * CharacterModel.Instance.mGameData.TalentPropertyList.Count);

			using (ListPool<int>.Block(out List<int> knowledgeNumbers))
			{
				// Fills the pooled list with one number per school knowledge. Only positive
				// numbers are stored, at 25 levels each, so a 2 becomes level 50.
				Util.GetRandomNumbers(knowledgePointInfo.Amount, knowledgePointInfo.Min, knowledgePointInfo.Max, KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList.Count, knowledgeNumbers);
				for (int k = 0; k < KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList.Count; k++)
				{
					int lvl = knowledgeNumbers[k];
					if (lvl > 0)
					{
						var knowledgeSkillData = new KnowledgeSkillData { ID = KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList[k], Lvl = lvl * 25 };
						chr.KnowledgeSkills[knowledgeSkillData.ID] = knowledgeSkillData;
					}
				}

				// The same pooled list is reused for the eight martial numbers, so it is cleared
				// first.
				knowledgeNumbers.Clear();

				// Martial types 0 to 7 each get their basic skill entry, including any with level
				// 0.
				Util.GetRandomNumbers(martialPointInfo.Amount, martialPointInfo.Min, martialPointInfo.Max, 8, knowledgeNumbers);
				for (int k = 0; k < 8; k++)
				{
					MartialSkillTypeInfo mTypeInfo = MartialSkillModel.Instance.GetSkillTypeInfo(k);
					int lvl = knowledgeNumbers[k];
					var martialSkillData = new MartialSkillData { ID = mTypeInfo.BasicSkill.ID, Lvl = lvl };
					chr.MartialSkills[mTypeInfo.BasicSkill.ID] = martialSkillData;
				}
			}

			chr.RandomCharacteristics();
			chrItem["Name"].TextMeshProUGUI.text = SurnameList[i] + PersonalNameList[i];

			// The handler ignores isOn and takes whichever item fired as the selected character.
			// It then redraws without rerolling and resets the talent button states.
			chrItem.SetToggleOnValueChanged(isOn =>
			{
				ChrIndex = index;
				UpdateChrInfo(false);
				UpdatePropertyButton();
			});
		}

		// Turning item 0 on fires its handler, which sets ChrIndex to 0 and fills the editor
		// before the nature group is locked against switch-off.
		mContainer[CharacterList.GetItem(0)].Toggle.isOn = true;
		mContainer["SchoolInfoRoot"].Active = false;
		mContainer[NatureList.transform].ToggleGroup.allowSwitchOff = false;
	}

	public override void Hide()
	{
	}

	public override void UnInit()
	{
		mCharacterImageItem.Dispose();
	}

	private void OnCloseBtn()
	{
		GlobalManager.Instance.EndGame();
	}

	private void OnCancelBtn()
	{
		mContainer["SchoolInfoRoot"].Active = false;
	}

	/// <summary>
	/// Redraws the editor for the selected character. With random true it also rerolls the
	/// background, nature, characteristics and knowledge skills.
	/// </summary>
	private void UpdateChrInfo(bool random)
	{
		Character chr = ChrDatas[ChrIndex];
		chr.TryGetEquipItem((int)SkillCategory.Socal, out ItemData itemData);
		mCharacterImageItem.SetCharacterImageSet(ChrImageSets[ChrIndex], itemData?.InfoID, chr.GetRealAge());
		// SetIsOnWithoutNotify keeps the gender listeners from treating this as a change and
		// regenerating names.
		if (chr.Gender == (int)GenderType.Male)
			MaleToggle.SetIsOnWithoutNotify(true);
		else
			FemaleToggle.SetIsOnWithoutNotify(true);
		mSurnameInputField.text = SurnameList[ChrIndex];
		mPersonalNameInputField.text = PersonalNameList[ChrIndex];

		// The background is updated first because UpdateSkill and UpdateProperty read the Family
		// setting's bonuses, which a reroll may have just replaced.
		UpdateChrSetting(random);
		UpdateSkill(random);
		UpdateProperty();
		InitLevelList();
	}

	/// <summary>
	/// Rebuilds the difficulty list each time a character is shown. Entry i uses DifficultyTexts[i]
	/// and DifficultyTooltips[i], so both need at least Master + 1 entries.
	/// </summary>
	private void InitLevelList()
	{
		LevelList.Init();
		for (int i = 0; i <= (int)GameDifficulty.Master; ++i)
		{
			var gameDifficulty = (GameDifficulty)i;
			TransformContainer lItem = mContainer[LevelList.InstantiateItem()];
			lItem["Name"].TextMeshProUGUI.text = LocalizationManager.Instance.GetText(SchoolModel.Instance.mGameData.DifficultyTexts[i]);
			lItem["Toggle"].SetToggleOnValueChanged((isOn) =>
			{
				SchoolModel.Instance.mUserData.Difficulty = gameDifficulty;
			});

			lItem["tooltip"].ToolTip.Init(PanelEnum.ToolTip, LocalizationManager.Instance.GetText(SchoolModel.Instance.mGameData.DifficultyTooltips[i]));
		}

		// If the first toggle changes to on, its listener stores the first difficulty in the user
		// data.
		mContainer[LevelList.GetItem(0)]["Toggle"].Toggle.isOn = true;
	}

	private void OnRandomBtn()
	{
		UpdateChrInfo(true);
	}

	private void OnFinishBtn()
	{
		// Matches the toggles to the stored difficulty without firing their listeners, so opening
		// the overlay leaves the setting unchanged.
		for (int i = 0; i < LevelList.Count; i++)
		{
			mContainer[LevelList.GetItem(i)]["Toggle"].Toggle.SetIsOnWithoutNotify(i == (int)SchoolModel.Instance.mUserData.Difficulty);
		}

		mContainer["SchoolInfoRoot"].Active = true;
	}

	/// <summary>
	/// Commits the five rolled characters to the game models, then hands control to the prologue.
	/// The world setup in completeCallback runs only after that panel calls back.
	/// </summary>
	private void StartGame()
	{
		Action completeCallback = () =>
		{
			// The context is taken from the pool and recycled right after the start event fires.
			Context context = ContextModel.Instance.GetContext();
			TriggerModel.Instance.TriggerEvent(CustomFunctionType.GameStartEvent, context);
			ContextModel.Instance.Recycle(context);

			GameTempValue.IsOverture = true;
			MapModel.IsTraveling = true;
			GlobalManager.Instance.OpenConstantUI();
			MapModel.Instance.EnterMap("initialmap0");
			MapModel.Instance.mUserData.DispatchedChrIDList.Add(CharacterModel.Instance.mUserData.LeaderChrID);
			QuestModel.Instance.SetQuestStage("newgame0", 0);
		};

		// The leader is always the character at index 0.
		CharacterModel.Instance.mUserData.LeaderChrID = ChrDatas[0].ID;

		EventDispatcher.Broadcast("NewGameStepOne");

		// The name is filtered again here because it may not have passed through the end-edit
		// handler.
		if (TextFilterManager.ApplyFilter(mSchoolNameInputField.text, out string _))
			mSchoolNameInputField.text = "云门";

		var schoolName = mSchoolNameInputField.text;
		SchoolModel.Instance.mUserData.SchoolName = schoolName;

		MapInfo map = MapModel.Instance.GetMapInfo("initialmap0");

		for (int i = 0; i < ChrDatas.Count; i++)
		{
			Character chr = ChrDatas[i];
			// Settings are applied before the character is added as a player character and before
			// its stats are recalculated at the end of the loop.
			chr.ApplyCharacterSettings();
			CharacterModel.Instance.AddPlayerChr(chr);
			chr.Name = SurnameList[i] + PersonalNameList[i];
			// A character without a combat item gets one generated from the tiejian info; items[0]
			// is read with no count check, so generation must yield at least one item.
			if (!chr.EquipMap.ContainsKey((int)SkillCategory.Combat))
			{
				using (ListPool<ItemData>.Block(out List<ItemData> items))
				{
					ItemModel.Instance.GenerateItemDataFromInfo("tiejian", items, 1, 0);

					chr.EquipMap[(int)SkillCategory.Combat] = items[0].ID;
					items[0].SetProperty(ItemProperty.WearerID, chr.ID);
				}
			}
			if (!chr.EquipMap.ContainsKey((int)SkillCategory.Socal))
			{
				// A social item is only added when the gender has a default cloth list and
				// generation actually produced an item; the quality is random.
				if (CharacterModel.Instance.mGameData.DefaultClothsMap.TryGetValue(chr.Gender, out List<string> clothIDs))
				{
					using (ListPool<ItemData>.Block(out List<ItemData> items))
					{
						ItemModel.Instance.GenerateItemDataFromInfo(clothIDs.GetRandomValue(), items, 1, ItemModel.Instance.RandomQuality());
						if (items.Count > 0)
						{
							chr.EquipMap[(int)SkillCategory.Socal] = items[0].ID;
							items[0].SetProperty(ItemProperty.WearerID, chr.ID);
						}
					}
				}
			}
			if (i == 0)
			{
				SchoolModel.Instance.mUserData.LeaderSurname = SurnameList[i];
				SchoolModel.Instance.mUserData.LeaderPersonalName = PersonalNameList[i];
				// The leader's MaxLoad is set to 1000000.
				chr.SetStatRawValue(CharacterPropertyType.MaxLoad, 1000000);
			}
			else
			{
				// Each disciple gets a title formatted with the school name, plus a follower map
				// entity chosen by gender, placed in the start region of the initial map.
				chr.CustomTitle = LocalizationManager.Instance.FormatTextID("1045", schoolName);
				using (ListPool<MapEntityData>.Block(out List<MapEntityData> list))
				{
					if (chr.Gender == (int)GenderType.Male)
						MapEntityModel.Instance.CreateEntityDataWithTargetID("xiaoshidi", 1, list, chr.ID);
					else
						MapEntityModel.Instance.CreateEntityDataWithTargetID("xiaoshimei", 1, list, chr.ID);

					MapModel.Instance.MoveEntity(map.ID, map.StartRegionID, list[0]);
					MapEntityModel.Instance.SetFollower(list[0].ID, true);
				}
			}
			// Every pair of members gets the maximum impression in both directions; skipping the
			// same ID avoids self-impression.
			foreach (var otherChr in ChrDatas)
			{
				if (otherChr.ID == chr.ID)
					continue;
				SocialContactModel.Instance.ChangeImpression(otherChr.ID, chr.ID, ChrSocialData.MaxImpression);
				SocialContactModel.Instance.ChangeImpression(chr.ID, otherChr.ID, ChrSocialData.MaxImpression);
			}
			// Appearance is derived from the chosen image set before the final recalculation of
			// all stats.
			chr.SetStatRawValue(CharacterPropertyType.Appearance, CharacterModel.Instance.GetAppearanceFromImageSet(ChrImageSets[i]));
			CharacterModel.Instance.SetCustomChrImage(chr.ID, ChrImageSets[i]);
			CharacterStatUtility.Instance.UpdateAllStat(chr);
		}
		// The current panel closes right after the prologue opens; the world setup above waits for
		// the prologue's callback.
		UIManager.Instance.OpenUnique(PanelEnum.Prologue, SchoolModel.Instance.mGameData.FirstSceneTexts, completeCallback);
		UIManager.Instance.Close(this);

		AudioManager.Instance.StopAll();

		Character leader = CharacterModel.Instance.GetLeader();
		// The archive ID is a timestamp, which is also recorded as the last load time. FixVersion
		// takes the last entry of ArchiveDataFixIDs, so that array must not be empty.
		ArchiveData archiveData = new ArchiveData
		{
			ID = Util.GetTimeStamp(),
			LeaderName = leader.GetName(),
			SchoolName = schoolName,
			Difficulty = SchoolModel.Instance.mUserData.Difficulty,
			FixVersion = ArchiveModel.Instance.ArchiveDataFixIDs[ArchiveModel.Instance.ArchiveDataFixIDs.Length - 1]
		};
		// Reseeds Unity's random generator from the clock ticks, truncated to int.
		UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
		GlobalUserSettingManager.Setting.SetLastLoadTime(archiveData.ID);
		archiveData.SetMaxAutoSlotID(-1);
		// The manual slot list is empty with room for 10 entries; the auto-slot list starts empty
		// with max auto slot ID -1.
		List<ArchiveSlotData> manualSlots = new List<ArchiveSlotData>(10);
		archiveData.SetManualSlots(manualSlots);
		List<ArchiveSlotData> autoSlots = new List<ArchiveSlotData>();
		archiveData.SetAutoSlots(autoSlots);
		ArchiveModel.Instance.CurArchiveData = archiveData;
	}

	private void OnConfirmBtn()
	{
		// An empty school name or an active duplicate-name warning stops silently, with no prompt.
		if (mSchoolNameInputField.text.Length == 0)
			return;

		if (mContainer["SchoolNameExist"].Active)
			return;

		var unassigned = false;
		// Checks every character, not only the selected one; any unspent talent point asks for
		// confirmation before starting.
		foreach (var p in RemainPoints)
		{
			if (p > 0)
			{
				unassigned = true;
				break;
			}
		}

		if (unassigned)
		{
			PromptData promptData = new PromptData();
			promptData.Buttons = PromptButton.Yes | PromptButton.No;
			promptData.Content = LocalizationManager.Instance.GetText("1490");
			promptData.Callback = confirm =>
			{
				if (confirm)
					StartGame();
			};
			UIManager.Instance.OpenUnique(PanelEnum.Prompt, promptData);
		}
		else
		{
			StartGame();
		}
	}

	/// <summary>
	/// Redraws every talent row for the selected character and the remaining-points label.
	/// </summary>
	private void UpdateProperty()
	{
		Character chr = ChrDatas[ChrIndex];
		var chrSetting = CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
		// 赋值初始天资加成条件
		using (DictionaryPool<int, float>.Block(out Dictionary<int, float> propertyAddMap))
		{
			// Sums the Family setting's bonuses, but only for talent-category properties; repeated
			// entries for one property add together.
			if (chrSetting.Properties != null)
			{
				foreach (var additional in chrSetting.Properties)
				{
					CharacterProperty propertyInfo = CharacterModel.Instance.GetPropertyInfo(additional.property);
					if (propertyInfo.category == ChrPropertyCategory.Talent)
					{
						propertyAddMap.TryGetValue((int)additional.property, out float old);
						propertyAddMap[(int)additional.property] = old + additional.Value.GetFloatValue();
					}
				}
			}

			for (int i = 0; i < CharacterModel.Instance.mGameData.TalentPropertyList.Count; i++)
			{
				CharacterPropertyType prop = CharacterModel.Instance.mGameData.TalentPropertyList[i];
				TransformContainer pItem = mContainer[PropertyList.GetItem(i)];
				propertyAddMap.TryGetValue((int)prop, out float add);
				// Rounds up, so 1.2 becomes 2 and -1.5 becomes -1. Positive bonuses show in green
				// with a plus sign, negative ones in red, and zero shows nothing.
				int addInt = Mathf.CeilToInt(add);
				int value = chr.GetCurrentValue(prop);
				pItem["ValueRoot/bg/Value"].TextMeshProUGUI.SetText("{0}", value);
				if (addInt > 0)
					pItem["ValueRoot/AddValue"].TextMeshProUGUI.SetText("<color=#00ff00>+{0}</color>", addInt);
				else if (addInt < 0)
					pItem["ValueRoot/AddValue"].TextMeshProUGUI.SetText("<color=#ff0000>{0}</color>", addInt);
				else
					pItem["ValueRoot/AddValue"].TextMeshProUGUI.text = string.Empty;
				var uiItem = UIPropertyItemMap[PropertyList.GetItem(i).GetInstanceID()];
				CharacterProperty cp = CharacterModel.Instance.GetPropertyInfo(prop);
				// The bar shows the stored value plus the bonus, clamped to the property's range.
				// For example, value 8, bonus 2 and max 10 shows 10.
				uiItem.Value = Mathf.Clamp(value + addInt, cp.minValue, cp.maxValue);
			}
		}

		mContainer["root/bg/ContentRoot/PropertyRoot/PropertyRoot/PointRoot/ValueRoot/bg/Value"].TextMeshProUGUI.SetText("{0}", RemainPoints[ChrIndex]);
	}

	/// <summary>
	/// Same computation as the full redraw for one row only. The remaining-points label is left to
	/// the button handlers that call it.
	/// </summary>
	private void UpdateProperty(int propertyIndex)
	{
		Character chr = ChrDatas[ChrIndex];
		var chrSetting = CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
		// 赋值初始天资加成条件
		using (DictionaryPool<int, float>.Block(out Dictionary<int, float> propertyAddMap))
		{
			if (chrSetting.Properties != null)
			{
				foreach (var additional in chrSetting.Properties)
				{
					CharacterProperty propertyInfo = CharacterModel.Instance.GetPropertyInfo(additional.property);
					if (propertyInfo.category == ChrPropertyCategory.Talent)
					{
						propertyAddMap.TryGetValue((int)additional.property, out float old);
						propertyAddMap[(int)additional.property] = old + additional.Value.GetFloatValue();
					}
				}
			}

			CharacterPropertyType prop = CharacterModel.Instance.mGameData.TalentPropertyList[propertyIndex];
			TransformContainer pItem = mContainer[PropertyList.GetItem(propertyIndex)];
			propertyAddMap.TryGetValue((int)prop, out float add);
			int addInt = Mathf.CeilToInt(add);
			int value = chr.GetCurrentValue(prop);
			pItem["ValueRoot/bg/Value"].TextMeshProUGUI.SetText("{0}", value);
			if (addInt > 0)
				pItem["ValueRoot/AddValue"].TextMeshProUGUI.SetText("<color=#00ff00>+{0}</color>", addInt);
			else if (addInt < 0)
				pItem["ValueRoot/AddValue"].TextMeshProUGUI.SetText("<color=#ff0000>{0}</color>", addInt);
			else
				pItem["ValueRoot/AddValue"].TextMeshProUGUI.text = string.Empty;
			var uiItem = UIPropertyItemMap[PropertyList.GetItem(propertyIndex).GetInstanceID()];
			CharacterProperty cp = CharacterModel.Instance.GetPropertyInfo(prop);
			uiItem.Value = Mathf.Clamp(value + addInt, cp.minValue, cp.maxValue);
		}
	}

	/// <summary>
	/// Button limits come from entry 0 of the leader or disciple point set. With Min 3 and Max 8, a
	/// value of 3 disables minus, and a value of 8 or an empty pool disables add.
	/// </summary>
	private void UpdatePropertyButton()
	{
		CharacterPointInfo pInfo;
		if (ChrIndex == 0)
			pInfo = SchoolModel.Instance.mGameData.LeaderPointsSet[0];
		else
			pInfo = SchoolModel.Instance.mGameData.DisciplePointsSet[0];
		for (int i = 0; i < PropertyList.Count; i++)
		{
			TransformContainer pItem = mContainer[PropertyList.GetItem(i)];
			Character chr = ChrDatas[ChrIndex];
			int value = chr.GetCurrentValue(CharacterModel.Instance.mGameData.TalentPropertyList[i]);
			pItem["MinusBtn"].Button.interactable = value > pInfo.Min;
			pItem["AddBtn"].Button.interactable = value < pInfo.Max && RemainPoints[ChrIndex] > 0;
		}
	}

	/// <summary>
	/// With random true, the knowledge skills are rerolled from point set entry 1; martial skills
	/// are left as rolled in Show.
	/// </summary>
	private void UpdateSkill(bool random)
	{
		Character chr = ChrDatas[ChrIndex];
		var chrSetting = CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
		// 初始化武学
		if (random)
		{
			chr.KnowledgeSkills.Clear();
			CharacterPointInfo pInfo;
			if (ChrIndex == 0)
				pInfo = SchoolModel.Instance.mGameData.LeaderPointsSet[1];
			else
				pInfo = SchoolModel.Instance.mGameData.DisciplePointsSet[1];
			using (ListPool<int>.Block(out List<int> knowledgeNumbers))
			{
				Util.GetRandomNumbers(pInfo.Amount, pInfo.Min, pInfo.Max, KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList.Count, knowledgeNumbers);
				for (int k = 0; k < KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList.Count; k++)
				{
					int lvl = knowledgeNumbers[k];
					if (lvl > 0)
					{
						KnowledgeSkillData knowledgeSkillData = new KnowledgeSkillData { ID = KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList[k], Lvl = lvl * 25 };
						chr.KnowledgeSkills[knowledgeSkillData.ID] = knowledgeSkillData;
					}
				}
			}
		}

		// 赋值初始武学加成条件
		using (DictionaryPool<string, int>.Block(out Dictionary<string, int> knowledgeAddMap))
		{
			if (chrSetting.KnowledgeMap != null)
			{
				foreach (var kv in chrSetting.KnowledgeMap)
				{
					knowledgeAddMap[kv.Key] = kv.Value;
				}
			}
			for (int i = 0; i < KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList.Count; i++)
			{
				string id = KnowledgeModel.Instance.mGameData.SchoolKnowledgeIDList[i];
				int lvlInt = chr.GetKnowledgeLevel(id);
				TransformContainer sItem = mContainer[SkillItemList.GetItem(i)];
				knowledgeAddMap.TryGetValue(id, out int add);
				int value = Mathf.Clamp(lvlInt + add, 0, 500);
				sItem["Slider"].Slider.value = value;
				sItem["Value"].TextMeshProUGUI.SetText("{0}", value);
			}
		}
	}

	/// <summary>
	/// With random true, rewrites the Family setting at index 0 with a new ID drawn for the
	/// character's current gender, then rerolls nature and characteristics.
	/// </summary>
	private void UpdateChrSetting(bool random)
	{
		Character chr = ChrDatas[ChrIndex];
		if (random)
		{
			var setting = chr.characterSettings[0];
			setting.index = CharacterModel.Instance.GetRandomChrSettingID(ChrSettingType.Family, chr.Gender,
				ChrSettingUsage.Begining);
			chr.characterSettings[0] = setting;
		}

		GenderTypeInfo genderInfo = CharacterModel.Instance.GetGenderTypeInfo(chr.Gender);
		string name = SurnameList[ChrIndex] + PersonalNameList[ChrIndex];
		string type = LocalizationManager.Instance.GetText(genderInfo.PersonID);
		StringBuilder stringBuilder = Util.GetStringBuilder();
		var chrSetting =
			CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
		stringBuilder.Append(chrSetting.GetDesc());
		// The description's PLAYER and IT placeholders are replaced with the full name and the
		// gender's person text.
		stringBuilder.ReplaceParam("PLAYER", name);
		stringBuilder.ReplaceParam("IT", type);
		SettingContainer["Desc"].TextMeshProUGUI.SetText(stringBuilder);
		SettingContainer["Detail"].ToolTip.InitFixedPositionPanel(PanelEnum.ChrSettingInfo, name, type, chrSetting);

		// The builder comes from Util's pool and is handed back after SetText has used it.
		Util.RecycleStringBuiler(stringBuilder);

		// Re-enables all five nature toggles.
		for (int t = 0; t < 5; t++)
		{
			mContainer[NatureList.GetItem(t)].Toggle.interactable = true;
		}

		if (random)
		{
			chr.Nature = UnityEngine.Random.Range(0, 5);
		}

		if (random)
			chr.RandomCharacteristics();
		// Selects the nature toggle without firing its listener, which would otherwise write the
		// same value back to the character.
		mContainer[NatureList.GetItem(chr.Nature)].Toggle.SetIsOnWithoutNotify(true);


		// The characteristic list is cleared and rebuilt from the character's current
		// characteristics, with the full name passed to each tooltip.
		CharacteristicList.Clear();
		foreach (string characteristicID in chr.Characteristics)
		{
			Characteristic characteristic = CharacterModel.Instance.GetCharacteristic(characteristicID);
			TransformContainer cItem = mContainer[CharacteristicList.InstantiateItem()];
			cItem["Name"].TextMeshProUGUI.text = characteristic.GetName();
			cItem.ToolTip.InitFixedPositionPanel(PanelEnum.CharacteristicDetail, SurnameList[ChrIndex] + PersonalNameList[ChrIndex], characteristic);
		}
	}

	/// <summary>
	/// Rewrites only the background description and tooltip for the current name and gender,
	/// leaving the setting, nature and characteristics as they are.
	/// </summary>
	private void UpdateChrSettingText()
	{
		StringBuilder stringBuilder = Util.GetStringBuilder();
		Character chr = ChrDatas[ChrIndex];
		GenderTypeInfo genderInfo = CharacterModel.Instance.GetGenderTypeInfo(chr.Gender);
		string name = SurnameList[ChrIndex] + PersonalNameList[ChrIndex];
		string type = LocalizationManager.Instance.GetText(genderInfo.PersonID);

		var chrSetting =
			CharacterModel.Instance.GetChrSetting(ChrSettingType.Family, chr.characterSettings[0].index);
		stringBuilder.Append(chrSetting.GetDesc());
		stringBuilder.ReplaceParam("PLAYER", name);
		stringBuilder.ReplaceParam("IT", type);
		SettingContainer["Desc"].TextMeshProUGUI.SetText(stringBuilder);
		SettingContainer["Detail"].ToolTip.InitFixedPositionPanel(PanelEnum.ChrSettingInfo, name, type, chrSetting);
		Util.RecycleStringBuiler(stringBuilder);
	}

	/// <summary>
	/// The confirm action steps forward: it opens the school-info overlay, or, when the overlay is
	/// already open, runs the start checks.
	/// </summary>
	public override void OnConfirm()
	{
		if (mContainer["SchoolInfoRoot"].Active)
		{
			OnConfirmBtn();
		}
		else
		{
			OnFinishBtn();
		}
	}

	/// <summary>
	/// The cancel action closes the overlay if it is open; otherwise it asks before calling
	/// OnCloseBtn, which ends the game.
	/// </summary>
	public override void OnCancel()
	{
		if (mContainer["SchoolInfoRoot"].Active)
		{
			OnCancelBtn();
		}
		else
		{
			PromptData promptData = new PromptData();
			promptData.Buttons = PromptButton.Yes | PromptButton.No;
			promptData.Content = "是否确定返回？";
			promptData.Callback = confirm =>
			{
				if (confirm)
					OnCloseBtn();
			};
			UIManager.Instance.OpenUnique(PanelEnum.Prompt, promptData);
		}
	}
}
