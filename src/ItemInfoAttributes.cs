/*
 * Combinable item bits; None is zero and NoDamaged is the lowest bit.
 */
using System;

[Flags]
public enum ItemInfoAttributes
{
	None = 0,
	NoDamaged = 1,
}
