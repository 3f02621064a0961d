using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Gallevan")]
[assembly: AssemblyProduct("Gallevan")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Desktop.Tests")]
