namespace SlabMaker {
	/// <summary>
	/// Raised when the trace palette's tool changes; changeCursor asks the listener to switch the cursor too.
	/// </summary>
	public delegate void OnToolSelectedChangedHandler(bool changeCursor);
}
