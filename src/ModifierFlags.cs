/*
 * Combinable modifier bits; each is a separate power of two, so they can be OR-ed together.
 */
using System;

[Flags]
public enum ModifierFlags
{
	None = 0,
	IsBuff = 1,
	MartialActive = 2,
	Poison = 4,
	UseInBattle = 8,
}
