using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ImportNIF.Tests")]
