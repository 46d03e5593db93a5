/// <summary>
/// A row of the trigger editor's tree: a catalog or a trigger.
/// </summary>
public interface ITreeViewTriggerItem
{
	string Name { get; set; }

	event OnValidate OnValidate;

	void Display(TreeViewTriggerComponent component);

	void UpdateWarning(TreeViewTriggerComponent component);

	void Validate();

	string GetSortText();
}
