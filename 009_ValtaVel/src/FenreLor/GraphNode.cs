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

        public GraphNode()
        {
        }

        public GraphNode(T value)
        {
        }

        public GraphNode(T value, NodeList<T> neighbors)
        {
        }

        public int Color
        {
            get { return color; }
            set { color = value; }
        }

        public NodeList<T> Neighbors
        {
            get { return null; }
        }

        public void RemoveNeighbor(T value)
        {
        }

        /// <summary>
        /// Returns the live cost list, which may be null.
        /// </summary>
        public List<double> Costs
        {
            get { return costList; }
        }
    }
}
