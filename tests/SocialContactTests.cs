/*
 * Tests SocialContactModel, which holds one ChrSocialData per character covering impressions,
 * hatred, kinship codes, lovers, mates, timers and records. The model is driven through its public
 * calls and the resulting data, modifiers, records and dialogs are checked. The constructor fixes
 * five characters, 101 to 105, with known ages, 103 as the only female, and 105 as leader and
 * player character. Leader-facing actions open a dialog and take effect only when a button is
 * clicked or the countdown runs out, whereas actions between NPCs apply at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SocialContactTests : System.IDisposable
{
	static SocialContactModel M => SocialContactModel.Instance;
	static Character C(int id) => CharacterModel.Instance.GetChrByID(id);
	static int Now => TimeModel.Instance.TotalMinutes;
	/// <summary>
	/// S creates the social data on first use, so reading data never fails for a known character.
	/// </summary>
	static ChrSocialData S(int id) => M.GetSocialData(id);
	static PanelBase Top => UIManager.Instance.OpenPanels[UIManager.Instance.OpenPanels.Count - 1];
	static string Text(PanelBase panel, string path) => panel.mContainer[path].TextMeshProUGUI.text;
	static void Click(PanelBase panel, string path) =>
		panel.mContainer[path].GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
	/// <summary>
	/// Last returns the newest record in a character's contact record list.
	/// </summary>
	static SocialRecord Last(int id) => S(id).Records[S(id).Records.Count - 1];
	/// <summary>
	/// Relate replaces the whole relation with the single kinship code given.
	/// </summary>
	static void Relate(int id, int other, string code) => S(id).RelationMap[other] = new ChrRelation { RelationList = new List<string> { code } };

	/// <summary>
	/// Has collects every modifier info ID on the character and tests whether the given one is
	/// among them.
	/// </summary>
	static bool Has(int id, string infoID)
	{
		var list = new List<string>();
		C(id).GetAllModifierInfoIDList(list);
		return list.Contains(infoID);
	}

	public SocialContactTests()
	{
		TestGame.NewGame();
		// Setting is cleared so that a test can tell whether a battle was started, and the AI
		// flags start empty so that dialog flags can be compared exactly.
		BattleManager.Instance.Setting = null;
		MapEntityAIManager.Instance.mAIFlag = AIFlag.None;
		CharacterModel.Instance.mUserData.LeaderChrID = 105;
		CharacterModel.Instance.mUserData.PlayerChrIDList.Add(105);
		// The ages by ID are 101:30, 102:20, 103:25, 104:30 and 105:30, which decides elder and
		// younger brother in the kinship test.
		int[] ages = { 30, 20, 25, 30, 30 };
		for (int id = 101; id <= 105; id++)
		{
			C(id).Age = ages[id - 101];
			C(id).InfoID = "player";
		}
		C(103).Gender = 1;
	}

	public void Dispose() { Object.Destroy(UIManager.Instance.gameObject); }

	[Fact]
	public void SaveAndLoadBringTheStateBackWithoutGoneCharacters()
	{
		IModel model = M;
		Assert.Empty(M.mUserData.ChrSocialMap);
		M.ChangeImpression(101, 103, 7000);
		M.Marry(101, 102, false);
		S(101).SetTime(SocialTimeEnum.Mourning, 77);
		M.RecordWedding(101);
		model.SaveGame("slot");
		// Loading a slot that does not exist sets VerificationFailed, and the flag is reset so
		// later steps are not affected by it.
		model.LoadUserData("nosave", null, null);
		Assert.True(GlobalManager.VerificationFailed);
		GlobalManager.VerificationFailed = false;
		model.UnloadUserData();
		// Character 102 is removed before loading, so the loaded data must drop 102's own entry
		// and every link to it.
		CharacterModel.Instance.mUserData.ChrMap.Remove(102);
		model.LoadUserData("slot", new List<ulong>(), new List<ulong>());
		model.AfterLoadUserData();
		Assert.Equal(new[] { 101 }, M.mUserData.ChrSocialMap.Keys);
		// The impression and mourning timer survive the round trip, and the mate link to the
		// removed 102 is gone.
		Assert.Equal((7000, 77, -1, false), (S(101).GetImpression(103), S(101).GetTime(SocialTimeEnum.Mourning), S(101).MateWithWitness, S(101).IsMate(102)));
		Assert.False(S(101).RelationMap.ContainsKey(102));
		Assert.Equal((ConstText.EntityMarryAgree, "山贼乙"), (Last(101).Text, Last(101).Args));
		Assert.True(M.HaveWeddingRecord(101));
		// PublicRevengeTime is expected to be one day after the current time once the load has
		// finished.
		Assert.Equal(Now + GameConst.OneDayMinutes, M.mUserData.PublicRevengeTime);
	}

	[Fact]
	public void SocialDataIsMadeOnFirstUse()
	{
		var data = M.GetSocialData(104);
		Assert.Same(data, M.GetSocialData(104));
		Assert.Same(data, M.AddSocialData(104));
		Assert.Equal(104, data.ChrID);
		// A new entry's NextTravel time lies one to three days ahead, which is 1440 to 4320
		// minutes.
		Assert.InRange(data.GetTime(SocialTimeEnum.NextTravel) - Now, 1440, 4320);
	}

	[Fact]
	public void ADeathLeavesMourningRelativesAndFriends()
	{
		// 104 is made a player character and has high impression of 101, while 103 is linked to
		// 101 by kinship and marriage.
		CharacterModel.Instance.mUserData.PlayerChrIDList.Add(104);
		Relate(103, 101, "h");
		S(103).AddMate(C(101));
		S(104).SetImpression(101, 60000);
		S(105).SetImpression(101, 100);
		S(102).AddLover(C(101));
		var changed = new List<int>();
		System.Action<int> onChanged = changed.Add;
		EventDispatcher.AddListener("Character.RelationChanged", onChanged);
		M.RemoveSocialData(101, true);
		EventDispatcher.RemoveListener("Character.RelationChanged", onChanged);
		Assert.False(M.mUserData.ChrSocialMap.ContainsKey(101));
		// 103 gets a deceased-relative entry, five days of mourning and the mate link removed.
		Assert.Equal(("山贼甲", Now + 5 * GameConst.OneDayMinutes, false), (S(103).DeceasedRelatives[0].Name, S(103).GetTime(SocialTimeEnum.Mourning), S(103).IsMate(101)));
		Assert.Equal(("60086", "山贼甲"), (Last(103).Text, Last(103).Args));
		// 104 gets a deceased-relative entry and the mourning modifier but no mourning time, while
		// 103 gets no modifier.
		Assert.Equal((1, 0), (S(104).DeceasedRelatives.Count, S(104).GetTime(SocialTimeEnum.Mourning)));
		Assert.True(Has(104, "mourning"));
		Assert.False(Has(103, "mourning"));
		Assert.Null(S(105).DeceasedRelatives);
		Assert.False(S(105).RelationMap.ContainsKey(101) || S(102).IsLover(101));
		// Four RelationChanged broadcasts are heard, and all of them carry the dead character's
		// ID.
		Assert.Equal(new[] { 101, 101, 101, 101 }, changed);
	}

	[Fact]
	public void KinshipChainsTurnIntoNamesAndBack()
	{
		Assert.Equal(new[] { "m" }, M.Selector2ID(",f,w", 0));
		Assert.Null(M.Selector2ID(",w", 1));
		Assert.Equal(("母亲", "令堂", "女婿", "弟弟"), (M.GetRelationName("m"), M.GetRelationRespect("m"), M.GetRelationRespect("d,h"), M.GetRelationName("xb")));
		Assert.Equal("妻子的父亲", M.GetChainByRelation("w,f"));
		// Reversing a chain gives the code seen from the other side, so the father of one's wife
		// sees that person as "d,h".
		Assert.Equal(("d,h", "f,d&l"), (M.ReverseRelation("w,f", 0), M.ReverseRelation("f,s&o", 1)));
		Relate(103, 104, "f");
		Relate(105, 102, "s");
		// Linking 101 to 103 as "w" and to 105 as "f" derives links to their relatives. 103's
		// father 104 becomes 101's "w,f", and 105's son 102 becomes a brother, younger than 101
		// because of the ages 20 and 30.
		M.SetRelateSocial(C(101), C(103), "w");
		M.SetRelateSocial(C(101), C(105), "f");
		Assert.Equal(new[] { "w,f" }, S(101).RelationMap[104].RelationList);
		Assert.Equal(new[] { "d,h" }, S(104).RelationMap[101].RelationList);
		Assert.Equal(new[] { "lb" }, S(101).RelationMap[102].RelationList);
		Assert.Equal(new[] { "ob" }, S(102).RelationMap[101].RelationList);
		Assert.Equal(S(101).GetImpression(102), S(102).GetImpression(101));
		// The direct link set here is not stored in RelationMap; only the derived relatives are.
		Assert.False(S(101).RelationMap.ContainsKey(103));
	}

	[Fact]
	public void ImpressionAndHatredChangeWithinBoundsAndHaveNames()
	{
		// The impression sum 120000 is clamped to 100000.
		M.ChangeImpression(101, 103, 30000);
		M.ChangeImpression(101, 103, 90000);
		Assert.Equal(100000, S(101).GetImpression(103));
		Relate(103, 104, "f");
		// Hatred 50 spreads at a factor of 0.5, giving 25 to 103's father 104, and a factor of 0
		// spreads nothing. 50 plus 80 is clamped to 100.
		M.ChangeHatred(101, 103, 50, 0.5f);
		M.ChangeHatred(101, 103, 80, 0);
		Assert.Equal((100, 25), (S(101).GetHatred(103), S(101).GetHatred(104)));
		Assert.Equal(new[] { "陌生", "相识", "友好", "挚爱" }, new[] { M.GetImpressionName(0), M.GetImpressionName(1), M.GetImpressionName(20001), M.GetImpressionName(100000) });
		Assert.Equal(new[] { "无怨", "不满", "不共戴天" }, new[] { M.GetHatredName(0), M.GetHatredName(21), M.GetHatredName(100) });
	}

	[Fact]
	public void ARevengerIsFoughtOnTheButton()
	{
		var entities = MapEntityModel.Instance;
		// The revenge dialog opens at once, but the battle starts only when button 0 is clicked.
		M.RevengePlayer((CharacterEntity)entities.GetEntityData("bandit1"), (CharacterEntity)entities.GetEntityData("monk"), false);
		var panel = Top;
		Assert.Equal("山贼甲前来向你寻仇！", Text(panel, "TitleText"));
		Assert.Null(BattleManager.Instance.Setting);
		Click(panel, "ButtonList/0");
		var setting = BattleManager.Instance.Setting;
		Assert.Equal((BattleType.Kill, "revenge", true), (setting.Type, setting.LogName, setting.NoDeath));
		Assert.True(BattleManager.Instance.IsBattleEntity(101));
	}

	[Fact]
	public void KillersArePaidOffOnlyWithTheMoneyOrFought()
	{
		// With money 3000 and prestige 1000, the 2500 pay-off is affordable.
		M.CurrentRevengeTargetID = 105;
		ItemModel.Instance.AddMoney(3000 - ItemModel.Instance.GetMoney(), MsgShowType.Record);
		SchoolModel.Instance.mUserData.Prestige = 1000;
		var killers = new List<string> { "bandit1", "bandit2" };
		M.RevengePlayer(killers, true);
		var panel = Top;
		Assert.Equal(("二名凶手前来找你寻仇！", "破财消灾（2500文）"), (Text(panel, "TitleText"), Text(panel, "ButtonList/1/Text")));
		Click(panel, "ButtonList/1");
		// Paying costs 2500 money and 50 prestige, leaving 500 and 950.
		Assert.Equal((500, 950), (ItemModel.Instance.GetMoney(), SchoolModel.Instance.mUserData.Prestige));
		Assert.Contains(new KeyValuePair<CustomColor, string>(CustomColor.Normal, "自己赔了2500文钱了结恩怨。"), RecordModel.Instance.RecordList);
		// Both killers are entered in DestructionMap with false.
		Assert.Equal(new Dictionary<string, bool> { { "bandit1", false }, { "bandit2", false } }, MapEntityModel.Instance.mUserData.DestructionMap);
		// After this second call, with 500 money left, the pay-off button is hidden and only
		// fighting remains.
		M.RevengePlayer(killers, false);
		Assert.False(panel.mContainer["ButtonList/1"].Active);
		Click(panel, "ButtonList/0");
		var setting = BattleManager.Instance.Setting;
		Assert.Equal(("revenge_killers", true), (setting.LogName, setting.NoDeath));
		Assert.True(BattleManager.Instance.IsBattleEntity(101) && BattleManager.Instance.IsBattleEntity(102));
	}

	[Fact]
	public void TheLeaderCourtsOnScores()
	{
		C(105).BaseValueMap[CharacterPropertyType.Appearance] = 40;
		C(105).BaseValueMap[CharacterPropertyType.Moral] = 10;
		C(103).BaseValueMap[CharacterPropertyType.Appearance] = 30;
		C(103).BaseValueMap[CharacterPropertyType.Moral] = -5;
		C(104).BaseValueMap[CharacterPropertyType.Appearance] = 45;
		S(103).SetImpression(105, 20000);
		Assert.Equal((35, 30), M.GetPursuePointsForLeader(C(105), C(103)));
		Assert.True(M.PlayerTryToPursue(103));
		Assert.True(S(105).IsLover(103) && S(103).IsLover(105) && Has(105, "inlove"));
		Assert.Equal((ConstText.EntityChasedAgree, "和尚"), (Last(103).Text, Last(103).Args));
		Assert.Equal((49, 45), M.GetPursuePointsForLeader(C(105), C(104)));
		// At age 15 the target refuses, and the leader gets the heartbroken modifier and a refusal
		// record.
		C(104).Age = 15;
		Assert.False(M.PlayerTryToPursue(104));
		Assert.True(Has(105, "heartbroken"));
		Assert.Equal((ConstText.EntityChaseRefused, "商人"), (Last(105).Text, Last(105).Args));
	}

	[Fact]
	public void NpcsCourtTheLeaderInADialogAndOthersByImpressionAndChance()
	{
		// An NPC courting the leader returns false at once because the answer waits on a dialog,
		// and HaveChaser is set meanwhile.
		Assert.False(M.CanNpcPursueSuccessfully(C(103), C(105)));
		var panel = Top;
		Assert.Equal("掌柜向你倾诉爱意，你可愿接受她？", Text(panel, "TitleText"));
		Assert.Equal(AIFlag.HaveChaser, MapEntityAIManager.Instance.mAIFlag);
		// Waiting out the countdown refuses the suitor, who becomes heartbroken.
		TestGame.Wait(31);
		Assert.Equal("你婉拒了掌柜。", Text(Top, "Content"));
		Assert.True(Has(103, "heartbroken") && !S(103).IsLover(105));
		Assert.False(M.CanNpcPursueSuccessfully(C(101), C(102)));
		Assert.Equal(ConstText.EntityChasedRefuse, Last(102).Text);
		S(102).SetImpression(101, 100000);
		// Finds the first seed whose second draw, after one discarded value, is below 0.8, then
		// reseeds so the call sees that same sequence.
		int seed = 0;
		do
		{
			Random.InitState(++seed);
			_ = Random.value;
		}
		while (Random.Range(0, 1f) >= 0.8f);
		Random.InitState(seed);
		Assert.True(M.CanNpcPursueSuccessfully(C(101), C(102)));
		Assert.True(S(101).IsLover(102));
	}

	[Fact]
	public void NewLoversAndAMarriageHurtTheOthers()
	{
		S(101).AddLover(C(102));
		S(102).AddLover(C(101));
		S(101).AddLover(C(103));
		S(103).AddLover(C(101));
		S(103).AddLover(C(105));
		S(101).SetHatred(104, 40);
		// 101, with lovers 102 and 103 and hatred 40 toward 104, succeeds with 104.
		M.OnPursueSuccess(C(101), C(104));
		// 102 loses 4000 impression of 101, gets modifier 158 and a record naming both, while 103
		// is untouched.
		Assert.Equal((-4000, 0), (S(102).GetImpression(101), S(103).GetImpression(101)));
		Assert.True(Has(102, "158") && !Has(103, "158") && Has(101, "inlove"));
		Assert.Equal(("60104", "山贼甲|商人"), (Last(102).Text, Last(102).Args));
		// Hatred is reset to 0 and impression set to 30000.
		Assert.Equal((0, 30000, true), (S(101).GetHatred(104), S(101).GetImpression(104), S(104).IsLover(101)));
		M.Marry(101, 104, false);
		// Marrying costs 102 another 4000 and adds modifier 161.
		Assert.Equal(-8000, S(102).GetImpression(101));
		Assert.True(Has(102, "161"));
		Assert.Equal(("60105", "山贼甲|商人"), (Last(102).Text, Last(102).Args));
		Assert.Equal((true, false, 104, 60000), (S(101).IsMate(104), S(101).IsLover(104), S(101).MateWithWitness, S(104).GetImpression(101)));
		Assert.Equal((ConstText.EntityMarryAgree, "山贼甲"), (Last(104).Text, Last(104).Args));
	}

	[Fact]
	public void BreakupsAndDivorcesAskTheLeaderAndUnsetBothSides()
	{
		int favor = 0;
		System.Action onFavor = () => favor++;
		EventDispatcher.AddListener("EntityDetail.UpdateFavor", onFavor);
		M.OnPursueSuccess(C(105), C(103));
		// A breakup of the leader by an NPC only opens a dialog until button 0 is clicked.
		M.Breakup(C(103), C(105));
		Assert.Equal(("掌柜留书一封，与你分手。", AIFlag.HaveBreakup), (Text(Top, "TitleText"), MapEntityAIManager.Instance.mAIFlag));
		Assert.True(S(105).IsLover(103));
		Click(Top, "ButtonList/0");
		Assert.False(S(105).IsLover(103) || S(103).IsLover(105));
		Assert.Equal((0, ConstText.EntitySeparate), (S(105).GetImpression(103), Last(105).Text));
		Assert.True(Has(105, "heartbroken") && !Has(103, "heartbroken"));
		M.Marry(105, 104, true);
		Assert.Equal(-1, S(105).MateWithWitness);
		// The divorce with 104 applies at once and fires UpdateFavor once.
		M.Divorce(C(105), C(104));
		Assert.True(Has(104, "heartbroken"));
		Assert.Equal((false, ConstText.EntityDivorce, 1), (S(104).IsMate(105), Last(104).Text, favor));
		M.Marry(103, 105, true);
		M.Divorce(C(103), C(105));
		// A divorce from 103 also asks through a dialog, and the AI flags from both dialogs add
		// up.
		Assert.Equal(("掌柜留书一封，与你和离。", AIFlag.HaveBreakup | AIFlag.HaveDivorce), (Text(Top, "TitleText"), MapEntityAIManager.Instance.mAIFlag));
		Click(Top, "ButtonList/0");
		Assert.False(S(105).IsMate(103) || S(103).IsMate(105));
		Assert.Equal(1, favor);
		M.Marry(101, 102, true);
		// With 102's side already removed, UnsetMate returns false yet still clears 101's side.
		S(102).RemoveMate(101, false);
		Assert.False(M.UnsetMate(C(101), C(102)));
		Assert.False(S(101).HasMate());
		EventDispatcher.RemoveListener("EntityDetail.UpdateFavor", onFavor);
	}

	[Fact]
	public void AiChecksFollowAgeClassLoversMourningLoyaltyAndNature()
	{
		var chr = C(101);
		var data = S(101);
		Assert.True(M.CheckWooCommonCondition(chr));
		// Age 14 and animal gender each fail the woo check.
		chr.Age = 14;
		Assert.False(M.CheckWooCommonCondition(chr));
		chr.Age = 30;
		chr.Gender = (int)GenderType.Animal;
		Assert.False(M.CheckWooCommonCondition(chr));
		chr.Gender = 0;
		// Proposing requires a lover, and mourning blocks it.
		Assert.False(M.CheckProposalCommonCondition(data));
		data.AddLover(C(103));
		Assert.True(M.CheckProposalCommonCondition(data) && M.WantRelationshipWithOthers(chr, data));
		// The loyal characteristic demands loyalty and blocks both wooing and seeking others.
		chr.Characteristics.Add("loyal");
		Assert.True(M.DemandLoyalty(chr, data));
		Assert.False(M.WantRelationshipWithOthers(chr, data) || M.CheckWooCommonCondition(chr));
		chr.Characteristics.Clear();
		data.SetTime(SocialTimeEnum.Mourning, 10);
		Assert.False(M.CheckProposalCommonCondition(data) || M.WantRelationshipWithOthers(chr, data));
		chr.Nature = (int)ChrNature.Sinister;
		// Reseeding with the same value lets the test predict the draw: a Sinister character
		// cheats when the draw is at most 0.3.
		Random.InitState(7);
		float draw = Random.value;
		Random.InitState(7);
		Assert.Equal(draw <= 0.3f, M.WhetherToCheat(chr, data));
		// Having a mate blocks proposing and cheating here.
		data.AddMate(C(104));
		Assert.False(M.CheckProposalCommonCondition(data) || M.WhetherToCheat(chr, data));
		data.MateList[0] = 105;
		chr.Nature = (int)ChrNature.Frank;
		Assert.False(M.WhetherToCheat(chr, data));
		Assert.True(M.WhetherToCheat(C(102), S(102)));
	}

	[Fact]
	public void RecordsAndWeddingsAreKept()
	{
		var heard = new List<(int, string, string)>();
		System.Action<int, SocialRecord> onRecord = (id, record) => heard.Add((id, record.Text, record.Args));
		EventDispatcher.AddListener("Character.AddContactRecord", onRecord);
		// A plain text record has null args and IsTextID false, while a text ID record joins its
		// args with '|'.
		M.AddRecord(101, "见到了掌柜", false);
		M.AddRecord(101, "60105", "甲", "乙");
		M.AddRecord(101, "60105", "甲", "乙", "丙", "丁");
		EventDispatcher.RemoveListener("Character.AddContactRecord", onRecord);
		Assert.Equal(new[] { (101, "见到了掌柜", (string)null), (101, "60105", "甲|乙"), (101, "60105", "甲|乙|丙|丁") }, heard);
		Assert.Equal((3, false, true, Now), (S(101).Records.Count, S(101).Records[0].IsTextID, S(101).Records[2].IsTextID, S(101).Records[2].Time));
		M.RecordWedding(101);
		Assert.True(M.HaveWeddingRecord(101));
		Assert.False(M.HaveWeddingRecord(102));
		Assert.Equal("simple", M.GetWeddingInfo("simple").ID);
		// An unknown or null wedding ID returns null.
		Assert.Null(M.GetWeddingInfo("grand"));
		Assert.Null(M.GetWeddingInfo(null));
	}
}
