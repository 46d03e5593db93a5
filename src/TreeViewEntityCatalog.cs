/// <summary>
/// A catalog group of entity kinds in the map editor's catalog.
/// </summary>
public class TreeViewEntityCatalog : ITreeViewEntityItem
{
	public string Name { get; }

	public TreeViewEntityCatalog(string name)
	{
		Name = name;
	}
}
