// Stand-in for the UIWidgets asset (namespace UIWidgets): a tree view that lays out one row object
// per shown node (visible, under expanded parents), named by its order; clicking a row selects its node.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIWidgets
{
	public class TreeViewComponentBase<TItem> : MonoBehaviour, IPointerClickHandler
	{
		public TreeNode<TItem> Node;
		internal Action<TreeNode<TItem>> mOnClick;

		public virtual void SetData(TreeNode<TItem> node, int depth) { Node = node; }

		public void OnPointerClick(PointerEventData eventData) { mOnClick(Node); }
	}

	public class TreeViewCustom<TComponent, TItem> : MonoBehaviour where TComponent : TreeViewComponentBase<TItem>
	{
		public class NodeEvent : UnityEvent<TreeNode<TItem>> { }

		public NodeEvent NodeSelected = new NodeEvent();
		public TreeNode<TItem> SelectedNode;
		ObservableList<TreeNode<TItem>> mNodes;

		public ObservableList<TreeNode<TItem>> Nodes
		{
			get { if (mNodes == null) { mNodes = new ObservableList<TreeNode<TItem>>(); mNodes.OnChange += Refresh; } return mNodes; }
			set { if (mNodes != null) mNodes.OnChange -= Refresh; mNodes = value; mNodes.OnChange += Refresh; Refresh(); }
		}

		public void SelectNode(TreeNode<TItem> node) { SelectedNode = node; NodeSelected.Invoke(node); }

		public void DeselectAll() { SelectedNode = null; }

		public void ScrollToAnimated(TreeNode<TItem> node) { }

		/// <summary>Lays the rows out again from the nodes.</summary>
		public void Refresh()
		{
			foreach (var child in transform.GetComponentsInChildren<TComponent>(true)) Destroy(child.gameObject);
			int index = 0;
			AddRows(Nodes, 0, ref index);
		}

		void AddRows(List<TreeNode<TItem>> nodes, int depth, ref int index)
		{
			foreach (var node in nodes)
			{
				if (!node.IsVisible) continue;
				var row = new GameObject((index++).ToString()).AddComponent<TComponent>();
				row.transform.SetParent(transform, false);
				row.mOnClick = SelectNode;
				row.SetData(node, depth);
				if (node.IsExpanded) AddRows(node.Nodes, depth + 1, ref index);
			}
		}
	}
}
