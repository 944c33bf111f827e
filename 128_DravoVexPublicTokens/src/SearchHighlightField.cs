/*
 * Byte values naming which field a search hit matched; PackageName is 0, the others powers of two.
 */
namespace DravoVex.Public.Tokens {
    public enum SearchHighlightField : byte {
        PackageName = 0,
        PackageTag = 1,
        PackageVersionTag = 2,
        PackageVersionComments = 4,
        SKU = 8,
        SKUDescription = 16
    }
}
