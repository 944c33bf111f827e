using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VImportNIF.Tests")]
