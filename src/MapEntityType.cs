/*
 * Map entity kinds; None comes last with value 4, so the default of zero is Character.
 */
using System.ComponentModel;

public enum MapEntityType
{
	[Description("角色")]
	Character,
	[Description("尸体")]
	Corpse,
	[Description("环境物")]
	EnvironmentObj,
	[Description("物品")]
	Item,
	None,
}
