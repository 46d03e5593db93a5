/// <summary>
/// Data that refers to modifiers by ID: renames the references, true when something changed.
/// </summary>
public interface IModifierIDCheck
{
	bool UpdateModifierID(string oldID, string newID);
}
