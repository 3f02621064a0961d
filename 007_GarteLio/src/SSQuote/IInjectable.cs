using System.Collections.Generic;

namespace SSQuote
{
    /// <summary>
    /// A group of priced items put into the quote, counted Count times under one category.
    /// </summary>
    public interface IInjectable
    {
        IEnumerable<IGallevanItem> Items { get; }

        string Category { get; }

        int Count { get; }
    }

    /// <summary>
    /// One priced item of a quote group.
    /// </summary>
    public interface IGallevanItem
    {
        decimal Price { get; }
    }
}
