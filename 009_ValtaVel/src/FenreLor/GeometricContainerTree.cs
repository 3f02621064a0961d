/*
 * Keeps containers in a nesting tree: each node holds one container, its descendants are the
 * containers that lie inside it, and a root node holds none. Adding walks down through the first
 * child that can contain the item; where none can, the item is inserted at that level and the
 * siblings it contains move beneath it. Enumeration, counting, lookup and removal all recurse
 * through the nested node class, and the public tree forwards each call to its root. StripLevels
 * and Propagate build new trees whose roots point at existing nodes, so those trees share subtrees
 * with the original.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FenreLor
{
    /// <summary>
    /// Класс, описывающий дерево элементов IGeometricContainerTree
    /// </summary>
    public class GeometricContainerTree<T> : ICollection, ICollection<T> where T : class, IGeometricContainer
    {
        /// <summary>
        /// Структура-узел дерева, который хранит элементы типа IGeometricContainer
        /// </summary>
        protected class GeometricContainerTreeNode<S> : ICollection<S> where S : class, IGeometricContainer 
        {

            /// <summary>
            /// Null only in the root node; every other node holds the container it was created
            /// with.
            /// </summary>
            public S container;

            /// <summary>
            /// Nodes directly beneath this one; Add places an item here only when none of these can
            /// contain it.
            /// </summary>
            public List<GeometricContainerTreeNode<S>> children;


            public GeometricContainerTreeNode()
            {
                children = new List<GeometricContainerTreeNode<S>>();
            }

            public GeometricContainerTreeNode(S element)
            {
                container = element;
                children = new List<GeometricContainerTreeNode<S>>();
            }

            public bool CanContain(S element)
            {
                // The root, which holds no container, takes everything.
                return container == null || container.Contains(element);
            }

            bool HasChildren(GeometricContainerTreeNode<S> a)
            {
                return a.children != null && a.children.Count > 0;
            }

            public IEnumerator<S> GetEnumerator()
            {
                // Builds the whole list before the first yield, depth first with each container
                // ahead of its contents, so the root's null container is never returned. For
                // root→A→B plus root→C the order is A, B, C.
                List<S> list = new List<S>();
                if (children != null)
                    foreach (var element in children)
                    {
                        list.Add(element.container);
                        list.AddRange(element);
                    }

                foreach (var stuff in list)
                    yield return stuff;
            }

            static bool LessThan(GeometricContainerTreeNode<S> a, GeometricContainerTreeNode<S> b)
            {
                // a lies inside b.
                return b.container == null || (a.container != null && b.container.Contains(a.container));
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(S item)
            {
                // The item goes into the child that contains it, else here; the children it
                // contains move under it.
                GeometricContainerTreeNode<S> node = new GeometricContainerTreeNode<S>(item);
                // The first child that can contain the item takes it, so when two siblings could
                // both hold it the earlier one wins.
                foreach (GeometricContainerTreeNode<S> child in children)
                {
                    if (child.CanContain(item))
                    {
                        child.Add(item);
                        return;
                    }
                }
                // No child contains the item here, so only the reverse is checked. With children A
                // and B and a new C that contains A, C adopts A and this node's children become B,
                // C.
                node.children.AddRange(children.Where(child => LessThan(child, node)));
                children.RemoveAll(child => node.children.Contains(child));
                children.Add(node);
            }

            public void Clear()
            {
                if (children != null)
                    children.Clear();
            }

            public bool Contains(S item)
            {
                // On a class-constrained type parameter == compares references, so a distinct but
                // equal container is not found.
                return children.Any(child => child.container == item || (HasChildren(child) && child.Contains(item)));
            }

            public void CopyTo(S[] array, int arrayIndex)
            {
                foreach (S element in this)
                    array[arrayIndex++] = element;
            }

            public int Count
            {
                get
                {
                    // Starts at 1 for this node itself, so root→A→B gives 3, which the tree
                    // reports as 2.
                    int res = 1;
                    foreach (GeometricContainerTreeNode<S> child in children)
                        res += child.Count;
                    return res;
                }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool Remove(S item)
            {
                // The removed node's children take its place.
                GeometricContainerTreeNode<S> found = children.FirstOrDefault(child => child.container == item);
                // Only the first direct match is removed, and its children are appended to this
                // node's list. Otherwise Any stops at the first child whose subtree removed the
                // item.
                if (found != null)
                {
                    children.Remove(found);
                    children.AddRange(found.children);
                    return true;
                }
                return children.Any(child => child.Remove(item));
            }
        }


        /// <summary>
        /// Holds no container; its children are the top-level containers.
        /// </summary>
        private GeometricContainerTreeNode<T> root;

        /// <summary>
        /// Стандартный конструктор для GeometricContainerTree
        /// </summary>
        public GeometricContainerTree()
        {
            root = new GeometricContainerTreeNode<T>();
        }

        public IEnumerator<T> GetEnumerator()
        {
            if (root == null)
                return Enumerable.Empty<T>().GetEnumerator();
            return root.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(T item)
        {
            root.Add(item);
        }

        public void Clear()
        {
            // Keeps the root and drops every node beneath it.
            if (root != null)
                if (root.children != null)
                    root.children.Clear();
        }

        public bool Contains(T item)
        {
            return root.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            root.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            // The root holds no container of its own.
            get { return root.Count - 1; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            return root.Remove(item);
        }

        public void CopyTo(Array array, int index)
        {
            // Writes into the untyped array in enumeration order, starting at index.
            foreach (T element in this)
                array.SetValue(element, index++);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return root; }
        }

        public GeometricContainerTree<T> StripLevels(int levelCount)
        {
            // The nodes levelCount levels down become the top of the new tree.
            List<GeometricContainerTreeNode<T>> level = root.children;
            // Each pass replaces the level with all children of its nodes, so leaves above the
            // target depth drop out. A levelCount of zero or less keeps the top level.
            for (int i = 0; i < levelCount; i++)
                level = level.SelectMany(node => node.children).ToList();
            GeometricContainerTree<T> stripped = new GeometricContainerTree<T>();
            // The nodes are shared, not copied, so later changes below them show in both trees.
            stripped.root.children.AddRange(level);
            return stripped;
        }

        public List<GeometricContainerTree<T>> Propagate()
        {
            // One tree for each top container and what lies in it.
            List<GeometricContainerTree<T>> trees = new List<GeometricContainerTree<T>>();
            foreach (GeometricContainerTreeNode<T> node in root.children)
            {
                GeometricContainerTree<T> tree = new GeometricContainerTree<T>();
                // The new tree's top node is this tree's node itself, so the subtree stays shared.
                tree.root.children.Add(node);
                trees.Add(tree);
            }
            return trees;
        }
    }
}
