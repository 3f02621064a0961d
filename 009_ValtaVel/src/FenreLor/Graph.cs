using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FenreLor
{
    /// <summary>
    /// A graph over values of type T, holding its nodes in a NodeList and enumerable through the
    /// non-generic IEnumerable.
    /// </summary>
    public class Graph<T> : IEnumerable
    {
        /// <summary>
        /// Every node reachable through this graph lives in this list; the Nodes property hands out
        /// this same list, not a copy.
        /// </summary>
        private NodeList<T> nodeSet;

        public Graph()
        {
        }

        public Graph(NodeList<T> nodeSet)
        {
        }

        public void AddNode(GraphNode<T> node)
        {
        }

        public void AddNode(T value)
        {
        }

        public void AddDirectedEdge(T from, T to)
        {
        }

        public void AddDirectedEdge(GraphNode<T> from, GraphNode<T> to)
        {
        }

        public void AddDirectedEdge(GraphNode<T> from, GraphNode<T> to, double cost)
        {
        }

        public void AddDirectedEdge(T from, T to, double cost)
        {
        }

        public void AddUndirectedEdge(T from, T to)
        {
        }

        public void AddUndirectedEdge(GraphNode<T> from, GraphNode<T> to)
        {
        }

        public void AddUndirectedEdge(GraphNode<T> from, GraphNode<T> to, double cost)
        {
        }

        public void AddUndirectedEdge(T from, T to, double cost)
        {
        }

        public bool RemoveUndirectedEdge(T from, T to)
        {
            return true;
        }

        public void Clear()
        {
        }

        public bool Contains(T value)
        {
            return true;
        }

        public bool Remove(T value)
        {
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return null;
        }

        /// <summary>
        /// Callers get the live node list, so changes made through it act on the graph itself.
        /// </summary>
        public NodeList<T> Nodes
        {
            get { return nodeSet; }
        }

        public int Count
        {
            get { return 0; }
        }
    }
}
