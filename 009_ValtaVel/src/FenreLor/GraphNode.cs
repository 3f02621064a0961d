using System.Collections.Generic;

namespace FenreLor
{
    /// <summary>
    /// A graph node that adds edge costs and a colour to the base node.
    /// </summary>
    public class GraphNode<T> : Node<T>
    {
        private List<double> costList;
        /// <summary>
        /// Plain integer colour tag with no range checks, so any value may be stored.
        /// </summary>
        private int color;

        public GraphNode() : base()
        {
        }

        public GraphNode(T value) : base(value)
        {
        }

        public GraphNode(T value, NodeList<T> neighbors) : base(value, neighbors)
        {
        }

        public int Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Made on first use, so a node always hands out a list.
        /// </summary>
        public NodeList<T> Neighbors
        {
            get
            {
                if (base.Neighbors == null)
                    base.Neighbors = new NodeList<T>();
                return base.Neighbors;
            }
        }

        /// <summary>
        /// Drops the edge to the neighbour holding value, with its cost.
        /// </summary>
        public void RemoveNeighbor(T value)
        {
            Node<T> neighbor = Neighbors.FindByValue(value);
            if (neighbor == null)
                return;
            int index = Neighbors.IndexOf(neighbor);
            Neighbors.RemoveAt(index);
            if (costList != null && index < costList.Count)
                costList.RemoveAt(index);
        }

        /// <summary>
        /// Returns the live cost list, one cost per neighbour in the same order; made on first use.
        /// </summary>
        public List<double> Costs
        {
            get
            {
                if (costList == null)
                    costList = new List<double>();
                return costList;
            }
        }
    }
}
