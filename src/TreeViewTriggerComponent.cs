using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The row object of the trigger editor's tree: its icon, warning icon and label, and the node it shows.
/// </summary>
public class TreeViewTriggerComponent : MonoBehaviour
{
	public Image Icon;

	public Image WarningIcon;

	public TextAdapter TextAdapter;

	public TreeNode<ITreeViewTriggerItem> Node;

	/// <summary>
	/// Shows the node's item and its warning.
	/// </summary>
	public void SetData(TreeNode<ITreeViewTriggerItem> node)
	{
		Node = node;
		node.Item.Display(this);
		node.Item.UpdateWarning(this);
	}
}
