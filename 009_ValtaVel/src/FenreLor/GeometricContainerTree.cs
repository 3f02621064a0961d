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

            public S container;

            public List<GeometricContainerTreeNode<S>> children;


            public GeometricContainerTreeNode()
            {
            }

            public GeometricContainerTreeNode(S element)
            {
            }

            public bool CanContain(S element)
            {
                return true;
            }

            bool HasChildren(GeometricContainerTreeNode<S> a)
            {
                return true;
            }

            public IEnumerator<S> GetEnumerator()
            {
                // The list is built in full before the first yield, so the whole subtree is walked
                // at the first MoveNext and later edits to children do not show in a running
                // enumeration.
                List<S> list = new List<S>();
                // A null children list is treated as a leaf and yields an empty sequence.
                if (children != null)
                    foreach (var element in children)
                    {
                        list.Add(element.container);
                        // Recursion gives a pre-order walk: each child's container comes before
                        // that child's own descendants. The node's own container is never yielded,
                        // so a node with no children yields nothing.
                        list.AddRange(element);
                    }

                foreach (var stuff in list)
                    yield return stuff;
            }

            static bool LessThan(GeometricContainerTreeNode<S> a, GeometricContainerTreeNode<S> b)
            {
                return true;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(S item)
            {
            }

            public void Clear()
            {
                // Only the direct children list is emptied; the node's own container is kept.
                if (children != null)
                    children.Clear();
            }

            public bool Contains(S item)
            {
                return true;
            }

            public void CopyTo(S[] array, int arrayIndex)
            {
            }

            public int Count
            {
                get
                {
                    int res = 1;

                    return res;
                }
            }

            public bool IsReadOnly
            {
                get { return true; }
            }

            public bool Remove(S item)
            {
                return true;
            }
        }


        private GeometricContainerTreeNode<T> root;

        /// <summary>
        /// Стандартный конструктор для GeometricContainerTree
        /// </summary>
        public GeometricContainerTree()
        {
        }

        public IEnumerator<T> GetEnumerator()
        {
            // An empty tree yields an empty sequence rather than failing on a null root.
            if (root == null)
                return Enumerable.Empty<T>().GetEnumerator();
            // The root's own container is not part of the enumeration, only its descendants are.
            return root.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The generic enumerator already implements IEnumerator, so this cast cannot fail.
            return (IEnumerator)GetEnumerator();
        }

        public void Add(T item)
        {
        }

        public void Clear()
        {
            // Clearing keeps the root node and its container and only drops its children, so the
            // next Add can reuse the same root.
            if (root != null)
                if (root.children != null)
                    root.children.Clear();
        }

        public bool Contains(T item)
        {
            return true;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
        }

        public int Count
        {
            get { return 0; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(T item)
        {
            return true;
        }

        public void CopyTo(Array array, int index)
        {
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        public object SyncRoot
        {
            get { return null; }
        }

        public GeometricContainerTree<T> StripLevels(int levelCount)
        {
            return null;
        }

        public List<GeometricContainerTree<T>> Propagate()
        {
            return null;
        }
    }
}
