using System.Collections.Generic;

namespace ValtaVel
{
    /// <summary>
    /// A list sized up front for a few entries. UnifiedBufferRenderedGeometry keeps its quick dirty
    /// list in one and locks on InnerList; Count going past the starting size is what tells it to
    /// fall back to its bit array, so entries are never overwritten.
    /// </summary>
    public class CircularList<T>
    {
        private readonly List<T> innerList;

        public CircularList(int capacity)
        {
            innerList = new List<T>(capacity);
        }

        public List<T> InnerList
        {
            get { return innerList; }
        }

        public int Count
        {
            get { return innerList.Count; }
        }

        public T this[int index]
        {
            get { return innerList[index]; }
        }

        public void AddToTarget(T item)
        {
            innerList.Add(item);
        }

        public void RemoveAll()
        {
            innerList.Clear();
        }
    }
}
