using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ExportNIF.Tests")]
