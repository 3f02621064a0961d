using System.Collections.Generic;

namespace FenreLor
{
	#region Node class
	//Generalized Node class
	/// <summary>
	/// Implements a Node with a list of neighboring nodes.
	/// </summary>
	public class Node<T>
	{
		/// <summary>
		/// This field backs Value directly.
		/// </summary>
		private T data;
		/// <summary>
		/// This starts as null; the Neighbors property reads and writes it.
		/// </summary>
		private NodeList<T> neighbors = null;

		/// <summary>
		/// Empty builds
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Node()
		{
		}

		/// <summary>
		/// Partly full builds
		/// </summary>
		/// <param name="data">Data to put in the node</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Node(T data) : this(data, null)
		{
		}

		/// <summary>
		/// Completely full build
		/// </summary>
		/// <param name="data">Data to put in the node</param>
		/// <param name="neighbors">Node's neighbors</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Node(T data, NodeList<T> neighbors)
		{
			this.data = data;
			this.neighbors = neighbors;
		}

		/// <summary>
		/// Does what you think it does
		/// </summary>
		public T Value
		{
			// This accessor reads and writes data directly, with no copy. A reference-type T is
			// shared with the caller.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return data; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { data = value; }
		}

		/// <summary>
		/// Does what you think it does
		/// </summary>
		protected NodeList<T> Neighbors
		{
			// Null until neighbours are given, so derived classes must null-check before using it.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return neighbors; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { neighbors = value; }
		}

	}
	#endregion

	/// <summary>
	/// A list of nodes.
	/// </summary>
	public class NodeList<T> : List<Node<T>>
	{
		/// <summary>
		/// Create an empty node list
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NodeList()
		{
		}

		/// <summary>
		/// Use this to create a NodeList of the given size
		/// </summary>
		/// <param name="initialSize">initial size of the list to create</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NodeList(int initialSize) : base(initialSize)
		{
			// The places are there from the start, each empty (null).
			for (int i = 0; i < initialSize; i++)
				Add(default(Node<T>));
		}

		/// <summary>
		/// Retrieves the node of the target value if it exists
		/// </summary>
		/// <param name="value">value to search for</param>
		/// <returns>the found node (or NULL if target not found)</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Node<T> FindByValue(T value)
		{
			// The first node (in list order) whose value equals the one given.
			foreach (Node<T> node in this)
				if (node != null && EqualityComparer<T>.Default.Equals(node.Value, value))
					return node;
			return null;
		}
	}
}
