/*
 * Holds the constant name string for the package manifest part.
 */
namespace DravoVex.Public.Tokens {
    public static class Vocabulary {
        public const string PackagePartName = @"PackageManifest";
    }
}
