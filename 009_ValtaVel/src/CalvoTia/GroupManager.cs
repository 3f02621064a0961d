/*
 * Keeps a tree of ID groups under a root node and mirrors it into the flat Groups list used for
 * XML serialization. Group and Ungroup edit the tree and then rebuild Groups from it.
 * RestoreGroups and Load go the other way and rebuild the tree from Groups. Lookups walk the tree
 * with Visit, a preorder traversal that stops as soon as the visitor returns false. The select and
 * deselect methods push a whole group's IDs into a caller's selection through a SelectionChange
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace CalvoTia
{
	public partial class GroupManager
	{
		/// <summary>
		/// Returning false from the visitor stops the whole traversal, not just the current branch.
		/// </summary>
		private delegate bool NodeVisitor(ref GroupNode node);

		public class GroupNode : IEnumerable<int>, IEnumerable
		{
			private List<int> items = new List<int>();

			private List<GroupNode> children = new List<GroupNode>();

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public List<int> Items
			{
				get
				{
					return items;
				}
				private set
				{
					items = value;
				}
			}

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public List<GroupNode> Children
			{
				get
				{
					return children;
				}
				private set
				{
					children = value;
				}
			}

			public bool Empty
			{
				get
				{
					if (items.Count == 0)
					{
						return children.Count == 0;
					}
					return false;
				}
			}

			public void Add(int i)
			{
				items.Add(i);
			}

			public override string ToString()
			{
				// Lists the node's own IDs only, e.g. {3,7}; child nodes are not shown.
				return "{" + string.Join(",", this) + "}";
			}

			public IEnumerator<int> GetEnumerator()
			{
				foreach (int item in items)
				{
					yield return item;
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		private GroupNode root = new GroupNode();

		/// <summary>
		/// Flat copy of the tree, one list per non-empty node in preorder. The setter replaces it
		/// without touching the tree, so RestoreGroups must run before lookups see the new groups.
		/// </summary>
		private List<List<int>> groups = new List<List<int>>();

		public List<List<int>> Groups
		{
			get
			{
				return groups;
			}
			set
			{
				groups = value;
			}
		}

		/// <summary>
		/// Each group is inserted at the front, so the children end in reverse order: groups
		/// [[1,2],[3,4]] yield children {3,4} then {1,2}. Groups itself is left as read until the
		/// next UpdateGroups.
		/// </summary>
		public void RestoreGroups()
		{
			if (groups != null)
			{
				root = new GroupNode();
				foreach (List<int> group in groups)
				{
					InsertGroup(root, 0);
					foreach (int item in group)
					{
						root.Children[0].Items.Add(item);
					}
				}
			}
		}

		private void InsertGroup(GroupNode parent, int index)
		{
			parent.Children.Insert(index, new GroupNode());
		}

		/// <summary>
		/// Needs at least two IDs, none already in a group. The new group goes in front of the
		/// others, so after UpdateGroups it is the first list in Groups.
		/// </summary>
		public void Group(List<int> selected)
		{
			if (selected != null && selected.Count > 1 && !selected.Any(t => FindIDInGroups(t)))
			{
				InsertGroup(root, 0);
				root.Children[0].Items.AddRange(selected);
				UpdateGroups(0);
			}
		}

		public bool IsGroupAvailable(List<int> selected)
		{
			if (selected != null && selected.Count > 1)
			{
				return !selected.Any(t => FindIDInGroups(t));
			}
			return false;
		}

		public bool IsUngroupAvailable(List<int> selected)
		{
			if (selected != null && selected.Count > 1)
			{
				return selected.Any(t => FindIDInGroups(t));
			}
			return false;
		}

		/// <summary>
		/// Removes each ID from the node holding it, then drops direct children of the root left
		/// with no items and no children, and rebuilds Groups.
		/// </summary>
		public void Ungroup(List<int> selected)
		{
			if (selected != null)
			{
				foreach (int id in selected)
				{
					FindNode(id)?.Items.Remove(id);
				}
			}
			root.Children.RemoveAll(child => child.Empty);
			UpdateGroups(0);
		}

		/// <summary>
		/// Returns the first node in preorder holding the ID, the root included, or null; stopping
		/// the visit at the match keeps later nodes from being searched.
		/// </summary>
		private GroupNode FindNode(int id)
		{
			GroupNode found = null;
			Visit(delegate(ref GroupNode searchNode)
			{
				if (searchNode.Items.Contains(id))
				{
					found = searchNode;
					return false;
				}
				return true;
			}, root);
			return found;
		}

		public bool FindIDInGroups(int id)
		{
			return FindNode(id) != null;
		}

		/// <summary>
		/// Returns the node's live list, so changes to it alter the tree; an ID in no group gets a
		/// new empty list.
		/// </summary>
		public List<int> GetGroup(int id)
		{
			GroupNode searchNode = FindNode(id);
			if (searchNode != null)
			{
				return searchNode.Items;
			}
			return new List<int>();
		}

		/// <summary>
		/// Passes the callback each ID of the node and its descendants that is not yet selected;
		/// with a null list every ID is passed. Returns true if any call was made.
		/// </summary>
		private bool SelectNode(GroupNode node, List<int> selected, SelectionChange addSelection)
		{
			bool changed = false;
			foreach (int item in node.Items)
			{
				if (selected == null || !selected.Contains(item))
				{
					addSelection(selected, item);
					changed = true;
				}
			}
			foreach (GroupNode child in node.Children)
			{
				changed |= SelectNode(child, selected, addSelection);
			}
			return changed;
		}

		/// <summary>
		/// An ID that is already selected returns false at once, so its group is not reselected.
		/// </summary>
		public bool SelectFromID(int id, List<int> selected, SelectionChange AddSelection)
		{
			if (selected != null && selected.Contains(id))
			{
				return false;
			}
			GroupNode node = FindNode(id);
			return node != null && SelectNode(node, selected, AddSelection);
		}

		/// <summary>
		/// Mirror of SelectNode: only IDs present in the list are removed, and a null list removes
		/// nothing.
		/// </summary>
		public bool DeselectFromNode(GroupNode node, List<int> selected, SelectionChange RemoveSelection)
		{
			bool changed = false;
			foreach (int item in node.Items)
			{
				if (selected != null && selected.Contains(item))
				{
					RemoveSelection(selected, item);
					changed = true;
				}
			}
			foreach (GroupNode child in node.Children)
			{
				changed |= DeselectFromNode(child, selected, RemoveSelection);
			}
			return changed;
		}

		public bool DeselectFromID(int id, List<int> selected, SelectionChange RemoveSelection)
		{
			GroupNode node = FindNode(id);
			if (node == null)
			{
				return false;
			}
			return DeselectFromNode(node, selected, RemoveSelection);
		}

		private static bool Visit(NodeVisitor visitor, GroupNode node)
		{
			if (!visitor(ref node))
			{
				return false;
			}
			foreach (GroupNode child in node.Children)
			{
				if (!Visit(visitor, child))
				{
					return false;
				}
			}
			return true;
		}

		public GroupManager()
		{
		}

		/// <summary>
		/// Reads the groups from the XML of a saved GroupManager and rebuilds the tree; a missing
		/// stream leaves the groups as they are.
		/// </summary>
		public void Load(Stream stream)
		{
			if (stream == null)
			{
				return;
			}
			// DTD processing is prohibited and no resolver is set, so the document cannot pull in
			// external entities.
			XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			using (XmlReader reader = XmlReader.Create(stream, settings))
			{
				// Deserializes a separate GroupManager and keeps only its Groups; the tree is then
				// rebuilt from them.
				GroupManager loaded = (GroupManager)new XmlSerializer(typeof(GroupManager)).Deserialize(reader);
				groups = loaded.Groups;
			}
			RestoreGroups();
		}

		/// <summary>
		/// Collects a copy of each non-empty node's items in preorder; the root comes first, so IDs
		/// held on it would form the first list.
		/// </summary>
		private void UpdateGroups(int level)
		{
			List<List<int>> list = new List<List<int>>();
			Visit(delegate(ref GroupNode searchNode)
			{
				if (searchNode.Items.Count > 0)
				{
					list.Add(new List<int>(searchNode.Items));
				}
				return true;
			}, root);
			groups = list;
		}
	}
}
