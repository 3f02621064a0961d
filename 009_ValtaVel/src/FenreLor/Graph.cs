/*
 * Directed, weighted graph over values, built on a list of nodes where each node keeps its
 * outgoing neighbours and a parallel list of edge costs. Value-based operations first look the
 * node up in that list. Adding an edge by value throws when a value is missing, while removals
 * return false instead. An undirected edge is stored as two directed edges of equal cost, and
 * removing a node also drops the edges other nodes hold to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FenreLor
{
    public class Graph<T> : IEnumerable
    {
        private NodeList<T> nodeSet;

        public Graph() : this(null)
        {
        }

        public Graph(NodeList<T> nodeSet)
        {
            // A passed-in list is used as is, not copied, so the caller still shares it with the
            // graph.
            this.nodeSet = nodeSet ?? new NodeList<T>();
        }

        public void AddNode(GraphNode<T> node)
        {
            nodeSet.Add(node);
        }

        public void AddNode(T value)
        {
            nodeSet.Add(new GraphNode<T>(value));
        }

        /// <summary>
        /// An edge given without a cost costs 0. Edges between values join the nodes holding them.
        /// </summary>
        public void AddDirectedEdge(T from, T to)
        {
            AddDirectedEdge(from, to, 0);
        }

        public void AddDirectedEdge(GraphNode<T> from, GraphNode<T> to)
        {
            AddDirectedEdge(from, to, 0);
        }

        public void AddDirectedEdge(GraphNode<T> from, GraphNode<T> to, double cost)
        {
            // Neighbour and cost are appended at the same position. RemoveNeighbor relies on that
            // pairing to drop the matching cost.
            from.Neighbors.Add(to);
            from.Costs.Add(cost);
        }

        public void AddDirectedEdge(T from, T to, double cost)
        {
            // Both lookups run before any edge is added, so a missing value throws and leaves the
            // graph unchanged.
            AddDirectedEdge(NodeOf(from), NodeOf(to), cost);
        }

        public void AddUndirectedEdge(T from, T to)
        {
            AddUndirectedEdge(from, to, 0);
        }

        public void AddUndirectedEdge(GraphNode<T> from, GraphNode<T> to)
        {
            AddUndirectedEdge(from, to, 0);
        }

        public void AddUndirectedEdge(GraphNode<T> from, GraphNode<T> to, double cost)
        {
            AddDirectedEdge(from, to, cost);
            AddDirectedEdge(to, from, cost);
        }

        public void AddUndirectedEdge(T from, T to, double cost)
        {
            // Both nodes are resolved first, so a missing value adds neither direction.
            AddUndirectedEdge(NodeOf(from), NodeOf(to), cost);
        }

        /// <summary>
        /// False when either value is not in the graph.
        /// </summary>
        public bool RemoveUndirectedEdge(T from, T to)
        {
            GraphNode<T> a = (GraphNode<T>)nodeSet.FindByValue(from), b = (GraphNode<T>)nodeSet.FindByValue(to);
            // Returns true once both nodes exist, even when no edge joined them.
            if (a == null || b == null)
                return false;
            a.RemoveNeighbor(to);
            b.RemoveNeighbor(from);
            return true;
        }

        public void Clear()
        {
            nodeSet.Clear();
        }

        public bool Contains(T value)
        {
            return nodeSet.FindByValue(value) != null;
        }

        /// <summary>
        /// Takes the node out, with every edge that led to it.
        /// </summary>
        public bool Remove(T value)
        {
            GraphNode<T> removed = (GraphNode<T>)nodeSet.FindByValue(value);
            if (removed == null)
                return false;
            nodeSet.Remove(removed);
            // Each remaining node drops one edge to the value through RemoveNeighbor.
            foreach (GraphNode<T> node in nodeSet)
                node.RemoveNeighbor(value);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates the node objects, not the values they hold.
            return nodeSet.GetEnumerator();
        }

        private GraphNode<T> NodeOf(T value)
        {
            GraphNode<T> node = (GraphNode<T>)nodeSet.FindByValue(value);
            if (node == null)
                throw new KeyNotFoundException("The graph holds no node for " + value);
            return node;
        }

        public NodeList<T> Nodes
        {
            // The live node list; changes made through it change the graph.
            get { return nodeSet; }
        }

        public int Count
        {
            get { return nodeSet.Count; }
        }
    }
}
