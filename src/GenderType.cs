/*
 * Genders with Chinese labels. GenderType numbers them 0–4, and GenderRequirement gives each a
 * power-of-two bit, so requirements combine, e.g. Male|Female = 3.
 */
using System.ComponentModel;

public enum GenderType
{
	[Description("男性")]
	Male,
	[Description("女性")]
	Female,
	[Description("动物")]
	Animal,
	[Description("阴阳人")]
	Eunuch,
	[Description("机关人")]
	Robot,
	Count,
}

public enum GenderRequirement
{
	[Description("男")]
	Male = 1,
	[Description("女")]
	Female = 2,
	[Description("动物")]
	Animal = 4,
	[Description("阴阳人")]
	Eunuch = 8,
	[Description("机关人")]
	Robot = 16,
}
