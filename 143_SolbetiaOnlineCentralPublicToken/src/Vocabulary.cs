/*
 * Holds one shared string constant for the package manifest part name.
 */
namespace Solbetia.Online.Central.Public.Tokens
{
    public static class Vocabulary
    {
        public const string PackagePartName = "PackageManifest";
    }
}
