/*
 * Combinable characteristic bits; None is zero and Loyal is the lowest bit.
 */
using System;

[Flags]
public enum CharacteristicFlags
{
	None = 0,
	Loyal = 1,
}
