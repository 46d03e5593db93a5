/// <summary>
/// A row of the map editor's entity catalog: a catalog group or an entity kind.
/// </summary>
public interface ITreeViewEntityItem
{
	string Name { get; }
}
