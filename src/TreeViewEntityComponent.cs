using TMPro;
using UIWidgets;

/// <summary>
/// The row object of the entity catalog tree: the item's name, indented by depth.
/// </summary>
public class TreeViewEntityComponent : TreeViewComponentBase<ITreeViewEntityItem>
{
	public TextMeshProUGUI Text;

	public override void SetData(TreeNode<ITreeViewEntityItem> node, int depth)
	{
		base.SetData(node, depth);
		Text.text = new string(' ', depth * 2) + node.Item.Name;
	}
}
