/// <summary>
/// A key made of the mod an object comes from (0: the base game) and its ID within that mod.
/// </summary>
public record struct CompoundKey
{
	public ulong ModID;
	public string ID;
}
