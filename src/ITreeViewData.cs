/// <summary>
/// Content that the editor's tree view shows as a node.
/// </summary>
public interface ITreeViewData
{
	string GetID();

	TreeViewData Convert();

	string GetText();

	bool CanAddData(TreeViewData treeViewData);
}
