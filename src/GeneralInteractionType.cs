using System.ComponentModel;

/// <summary>
/// Values have gaps (15, 25, 28, 31), and some members are pinned after them; implicit values
/// count on from the last pinned one, so adding a member mid-run shifts the ones that follow.
/// </summary>
public enum GeneralInteractionType
{
	[Description("交谈")]
	Talk = 0,
	[Description("给予")]
	Give,
	[Description("交易")]
	Trade,
	[Description("打听")]
	Ask,
	[Description("询问")]
	Inquiry,
	[Description("切磋")]
	Compete,
	[Description("攻击")]
	Hit,
	[Description("偷窃")]
	Steal,
	[Description("下注")]
	Bet,
	[Description("就医")]
	Treat,
	[Description("乘车")]
	Ride,
	[Description("乘船")]
	Ship,
	[Description("拾取")]
	Pick,
	[Description("查看")]
	Investigate,
	[Description("存取")]
	PutInAndTakeOut,

	/// <summary>
	/// Pinned at 16 so the values from here on hold even though 15 is unused.
	/// </summary>
	[Description("采集")]
	Gather = 16,
	[Description("打开")]
	SwitchOn,
	[Description("关闭")]
	SwitchOff,
	[Description("修理装备")]
	Repair,
	[Description("唤醒")]
	WakeUp,
	[Description("斩首")]
	Decapitate,
	[Description("住店")]
	Lodging,
	[Description("修容")]
	PlasticSurgery,
	[Description("进入")]
	Enter,
	[Description("势力兑换")]
	AllianceShop = 26,
	[Description("开锁")]
	UnLock,
	[Description("请教")]
	Consult = 29,
	[Description("收起")]
	PackUp = 30,
	[Description("听曲")]
	ListenMusicInBrothel = 32,
	[Description("追求")]
	Chase,
	[Description("结婚")]
	Marry,
	[Description("下毒")]
	Poison,
	[Description("淬毒")]
	Empoison,
	[Description("炼毒")]
	MakePoison,
	[Description("换取")]
	PointShop,
	[Description("对酌")]
	DrinkInBrothel,
	[Description("春风一度")]
	SexInBrothel,
	[Description("邀请加入门派")]
	Invite,

	/// <summary>
	/// Breakup is pinned at 42, right after Invite at 41.
	/// </summary>
	[Description("分手断情")]
	Breakup = 42,
	[Description("夫妻和离")]
	Divorce,
	[Description("邀请同行")]
	InviteMate,
	[Description("辞别")]
	RemoveMate,
	[Description("云雨")]
	SexWithMate,
	[Description("化解仇恨")]
	DissolveHatred,
	[Description("调解仇怨")]
	MediateHatred,
	[Description("劫持")]
	Kidnap,
	[Description("搜刮")]
	Extort, 
	[Description("松绑")]
	Untie, 
	[Description("清洗")]
	Wash,
}
