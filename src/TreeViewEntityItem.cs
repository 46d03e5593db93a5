/// <summary>
/// An entity kind in the map editor's catalog: its MapEntityInfo ID and name.
/// </summary>
public class TreeViewEntityItem : ITreeViewEntityItem
{
	public string ID { get; }

	public string Name { get; }

	public TreeViewEntityItem(string id, string name)
	{
		ID = id;
		Name = name;
	}
}
