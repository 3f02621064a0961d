/*
 * A generic tree in which each node holds a value and an ordered list of child nodes, built with
 * AddChild or Add and copied with Clone. The searches GetNode, FindNode and GetParent run on
 * Traverse, which visits a node before its children and ends the whole walk as soon as a visitor
 * returns false. Each search's visitor records its match in a captured local and returns false to
 * stop. Enumeration walks the same order, starting with the node itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;


namespace FenreLor
{
    public class TreeNode<T> : System.Collections.Generic.IEnumerable<TreeNode<T>>
    {
        /// <summary>
        /// Holds default(T) when the node is made with the parameterless constructor.
        /// </summary>
        private T _data;
        public T Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _data; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _data = value; }
        }
        private List<TreeNode<T>> _children;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode()
        {
            _children = new List<TreeNode<T>>();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode(T data)
            : this()
        {
            this.Data = data;
        }
       
        /// <summary>
        /// A read-only view over the live list, so later adds and removes show through it.
        /// </summary>
        public IReadOnlyList<TreeNode<T>> Children { [MethodImpl(MethodImplOptions.NoInlining)] get { return _children.AsReadOnly(); } }

        public bool HasChildren { [MethodImpl(MethodImplOptions.NoInlining)] get { return _children.Count > 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetChildCount(bool withDescendents = false)
        {
            // Counts direct children only, plus each child's own full count when withDescendents
            // is set. Example: two children, one of which has three of its own, gives 2, or 5 with
            // descendants.
            uint count = (uint)_children.Count;

            foreach (TreeNode<T> child in this.Children)
            {
                if (withDescendents)
                {
                    count += child.GetChildCount(true);
                }
            }
            return count;
        }

        /// <summary>
        /// Appends an existing node, with its subtree, as the last child.
        /// </summary>
        public void Add(TreeNode<T> child)
        {
            // The node is stored by reference, not copied, so later changes to its subtree show
            // here too.
            _children.Add(child);
        }

        /// <summary>
        /// Copies the node and its subtree; the data values are shared, not copied.
        /// </summary>
        public TreeNode<T> Clone()
        {
            TreeNode<T> copy = new TreeNode<T>(_data);
            foreach (TreeNode<T> child in _children)
            {
                // The recursion copies every level, while the data values themselves are shared.
                copy._children.Add(child.Clone());
            }
            return copy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode<T> AddChild(T data)
        {
            TreeNode<T> node = new TreeNode<T>(data);
            _children.Add(node);
            return node;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveChild(T data)
        {
            // Only direct children are searched, and the first equal one is removed. Equals is
            // called on the Data of each child checked before the match, so those values must not
            // be null.
            var node = _children.Where(child => child.Data.Equals(data)).FirstOrDefault();
            return node != null ? _children.Remove(node) : false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveChild(int index)
        {
            // Any out-of-range index, including a negative one, gives null and so returns false
            // rather than throwing.
            var node = _children.ElementAtOrDefault(index);
            return node != null ? _children.Remove(node) : false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode<T> GetParent(T t)
        {
            TreeNode<T> parent = null;

            // A node is the parent when one of its direct children holds a value equal to t. The
            // root is never checked as a child, so t at the root, or t absent, gives null.
            TreeVisitor<T> it = node =>
            {
                if (parent != null)
                    return false;

                if (node.Children.Select(child => child.Data).Contains(t))
                {
                    parent = node;

                    // Stop further traversal once the parent is found.
                    return false;
                }

                return true;
            };

            this.Traverse(it);
            return parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode<T> GetChild(int i)
        {
            // Returns null instead of throwing for any index outside the list.
            return i >= 0 && i < this._children.Count ? this._children[i] : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode<T> GetNode(T t)
        {
            TreeNode<T> find = null;
            // The first match in pre-order wins, the root included. Nodes with null Data are
            // skipped, so a search for null finds nothing.
            TreeVisitor<T> it = node =>
            {
                if (find != null)
                {
                    return false;
                }

                // Nodes whose Data is null are skipped, since Equals is called on it.
                if (node != null && node.Data != null && node.Data.Equals(t))
                {
                    find = node;
                    return false;
                }

                return true;
            };

            this.Traverse(it);
            return find;
        }
        
        /// <summary>
        /// Both delegate types have the same shape, so a lambda passed straight to Traverse would
        /// match either overload and not compile. Callers pass a typed delegate instead, as
        /// GetParent does.
        /// </summary>
        public delegate bool TreeVisitor<TItem>(TreeNode<TItem> node);
        
        public delegate bool TreeNodeVisitor<TItem>(TreeNode<TItem> node);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Traverse(TreeVisitor<T> visitor)
        {
            // All stops at the first child whose walk returns false and passes false upward, so
            // one false ends the whole walk. That node's children, its later siblings and every
            // node after them go unvisited. True means every node was visited.
            return visitor(this) && _children.All(childNode => childNode.Traverse(visitor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Traverse(TreeNode<T> node, TreeVisitor<T> visitor)
        {
            // Starts at the given node rather than at this one, and that node need not belong to
            // this tree.
            return visitor(node) && node._children.All(childNode => Traverse(childNode, visitor));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Traverse(TreeNodeVisitor<T> visitor)
        {
            // Runs the same walk for the second delegate type.
            return visitor(this) && _children.All(childNode => childNode.Traverse(visitor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Traverse(TreeNode<T> node, TreeNodeVisitor<T> visitor)
        {
            return visitor(node) && node._children.All(childNode => Traverse(childNode, visitor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Traverse(Action<T> visitor)
        {
            // Visits every node in pre-order with no way to stop early, and null Data values are
            // passed through.
            visitor(Data);
            foreach (TreeNode<T> child in _children)
            {
                child.Traverse(visitor);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Traverse(TreeNode<T> node, Action<T> visitor)
        {
            visitor(node.Data);
            foreach (var item in node._children)
            {
                Traverse(item, visitor);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode<T> FindNode(T item)
        {
            return GetNode(item);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode<T> FindNode(System.Func<T, bool> predicate)
        {
            TreeNode<T> find = null;

            TreeVisitor<T> it = node =>
            {
                if (find != null)
                    return false;

                // The predicate gets each node's Data, which may be null.
                if (predicate(node.Data))
                {
                    find = node;
                    // Stop further traversal once found.
                    return false;
                }

                return true;
            };

            Traverse(it);
            return find;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return Data != null ? Data.ToString() : "[data null]";
        }

        /// <summary>
        /// Nodes come lazily in pre-order, self first. Each level adds a nested enumerator, so
        /// reaching a node costs time in proportion to its depth. Changing a child list during
        /// enumeration makes the list enumerator throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.IEnumerator<TreeNode<T>> GetEnumerator()
        {
            // Lets return self.
            yield return this;

            // Loop all subchildren.
            foreach (TreeNode<T> child in _children)
            {
                using (System.Collections.Generic.IEnumerator<TreeNode<T>> enumerator = child.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        yield return enumerator.Current;
                    }
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic form uses the same pre-order walk.
            return this.GetEnumerator();
        }
    }
}
