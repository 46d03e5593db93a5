/*
 * Prompt button bits; All combines Yes and No, so its value is 3.
 */
using System;

[Flags]
public enum PromptButton
{
	Yes = 1,
	No = 2,
	All = Yes | No,
}
