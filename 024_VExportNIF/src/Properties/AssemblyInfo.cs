using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VExportNIF.Tests")]
