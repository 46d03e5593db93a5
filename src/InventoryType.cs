/// <summary>
/// Inventory kinds; Vault is the only value and equals zero.
/// </summary>
public enum InventoryType
{
	Vault,
}
