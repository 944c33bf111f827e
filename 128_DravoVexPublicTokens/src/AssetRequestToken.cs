/*
 * Adds a package key and an asset kind to an item request.
 */
namespace DravoVex.Public.Tokens {
    public class AssetRequestToken : ItemRequestToken {
        public string PackageKey { get; set; }
        public AssetType Kind { get; set; }
    }
}
