using System.Collections.Generic;

/// <summary>
/// A node of the editor's tree: its content, what the user may do with it, and its children.
/// </summary>
public class TreeViewData
{
	public object mContent;

	public bool IsExpanded;

	public TreeViewAttributes Attributes;

	public TreeViewData Parent;

	public List<TreeViewData> Children = new List<TreeViewData>();

	public static TreeViewData Get(ITreeViewData content, bool isExpanded, TreeViewAttributes attributes)
	{
		return new TreeViewData { mContent = content, IsExpanded = isExpanded, Attributes = attributes };
	}

	public void SetParent(TreeViewData parent)
	{
		Parent?.Children.Remove(this);
		Parent = parent;
		parent?.Children.Add(this);
	}
}
