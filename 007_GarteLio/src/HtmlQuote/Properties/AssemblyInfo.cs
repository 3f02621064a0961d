using System.Runtime.CompilerServices;

// The quote summary rows are internal; the desktop tests check them.
[assembly: InternalsVisibleTo("Desktop.Tests")]
