namespace SSQuote.Model
{
    /// <summary>
    /// A command a view model asks the quote model to perform (QuoteModel.PerformCommand).
    /// </summary>
    public enum Commands
    {
        None,
        OpenDXFCommand
    }

    /// <summary>
    /// The kind of item a command makes (QuoteModel.PerformNewItem).
    /// </summary>
    public enum NewItem
    {
        None,
        SlabPart
    }
}
