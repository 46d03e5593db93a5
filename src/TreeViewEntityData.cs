using System.Collections.Generic;
using UIWidgets;
using UnityEngine;

/// <summary>
/// Fills the entity catalog tree beside it: the entity kinds of one MapEntityType, grouped by
/// catalog, both sorted.
/// </summary>
public class TreeViewEntityData : MonoBehaviour
{
	private TreeViewEntity Tree => transform.parent.GetComponentInChildren<TreeViewEntity>(true);

	public void Clear()
	{
		Tree.Nodes = new ObservableList<TreeNode<ITreeViewEntityItem>>();
	}

	/// <summary>
	/// Lists the kinds of that MapEntityType. The only caller passes 0 for first, whose use it
	/// does not show; it is not used.
	/// </summary>
	public void UpdateData(int first, int entityType)
	{
		var catalogs = new SortedDictionary<string, List<MapEntityInfo>>(System.StringComparer.Ordinal);
		foreach (var info in SingletonMonoBehaviour<MapEntityModel>.Instance.GetAllEntityInfos().Values)
		{
			if ((int)info.Type != entityType)
				continue;
			if (!catalogs.TryGetValue(info.Catalog, out var list))
				catalogs[info.Catalog] = list = new List<MapEntityInfo>();
			list.Add(info);
		}
		var nodes = new ObservableList<TreeNode<ITreeViewEntityItem>>();
		foreach (var kv in catalogs)
		{
			kv.Value.Sort((a, b) => string.CompareOrdinal(a.ID, b.ID));
			var children = new ObservableList<TreeNode<ITreeViewEntityItem>>();
			foreach (var info in kv.Value)
				children.Add(new TreeNode<ITreeViewEntityItem>(new TreeViewEntityItem(info.ID, info.Name)));
			nodes.Add(new TreeNode<ITreeViewEntityItem>(new TreeViewEntityCatalog(kv.Key), children, true));
		}
		Tree.Nodes = nodes;
	}
}
