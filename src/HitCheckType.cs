/*
 * Power-of-two values let checks combine, e.g. Dodge|Parry = 3.
 */
using System.ComponentModel;

public enum HitCheckType
{
	[Description("闪避")]
	Dodge = 1,
	[Description("招架")]
	Parry = 2,
	[Description("御气")]
	ForceResist = 4,
}
