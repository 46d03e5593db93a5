/*
 * Combinable bit flags; each value is a separate bit, and None means no flag is set.
 */
using System;

[Flags]
public enum AIFlag
{
	None = 0,
	HaveChaser = 1,
	HaveBreakup = 2,
	HaveDivorce = 4,
}
