using UIWidgets;

/// <summary>
/// The map editor's entity catalog tree.
/// </summary>
public class TreeViewEntity : TreeViewCustom<TreeViewEntityComponent, ITreeViewEntityItem>
{
}
