/*
 * Combinable bit flags, each a distinct power of two, with None as zero.
 */
using System;

[Flags]
public enum TreeViewAttributes
{
	None = 0,
	CanAddChild = 1,
	CanDelete = 2,
	CanCopy = 4,
	CanDrag = 8,
	Line = 16,
	Checkbox = 32,
	Expand = 64,
}
