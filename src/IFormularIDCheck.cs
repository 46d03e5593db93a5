/// <summary>
/// Data that refers to formulas by ID: renames the references, true when something changed.
/// </summary>
public interface IFormularIDCheck
{
	bool UpdateFormualrID(string oldID, string newID);
}
