/*
 * Hotkey actions, each labelled by its Description, with every value pinned from 0 to 24 and no
 * gaps. Names are not indices: Speed3 is 3 and labelled as 6x speed, and InteractionN is 15 + N,
 * labelled NPC interaction N + 1.
 */
using System.ComponentModel;

public enum HotkeyType
{
	[Description("暂停/继续游戏")]
	TimePause = 0,
	[Description("1倍速度")]
	Speed0 = 1,
	[Description("2倍速度")]
	Speed1 = 2,
	[Description("6倍速度")]
	Speed3 = 3,
	/// <summary>
	/// The blank line below does not detach this attribute; it still labels BattlePause.
	/// </summary>
	[Description("暂停/继续战斗")]

	BattlePause = 4,
	[Description("切换自动战斗")]
	AutoBattle = 5,
	[Description("切换战斗速度")]
	BattleSpeed = 6,
	[Description("确认")]
	Confirm = 7,
	[Description("取消")]
	Cancel = 8,
	[Description("游历地图")]
	MiniMap = 9,
	[Description("快速存档")]
	QuickSave = 10,
	[Description("快速读档")]
	QuickLoad = 11,
	[Description("门派建筑总览")]
	Travel = 12,
	[Description("包裹")]
	Item = 13,
	[Description("角色")]
	Character = 14,
	[Description("NPC交互1")]
	Interaction0 = 15,
	[Description("NPC交互2")]
	Interaction1 = 16,
	[Description("NPC交互3")]
	Interaction2 = 17,
	[Description("NPC交互4")]
	Interaction3 = 18,
	[Description("NPC交互5")]
	Interaction4 = 19,
	[Description("NPC交互6")]
	Interaction5 = 20,
	[Description("NPC交互7")]
	Interaction6 = 21,
	[Description("NPC交互8")]
	Interaction7 = 22,
	[Description("NPC交互9")]
	Interaction8 = 23,
	[Description("NPC交互10")]
	Interaction9 = 24,
}
