/*
 * Extends the item manifest token with an asset kind and a string location.
 */
namespace DravoVex.Public.Tokens {
    public class AssetManifestToken : ItemManifestToken {
        public AssetType Kind { get; set; }
        public string Location { get; set; }
    }
}
