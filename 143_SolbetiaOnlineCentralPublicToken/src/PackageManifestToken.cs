/*
 * Manifest shapes for stored items. A package manifest extends the shared compression flag,
 * comments and description with asset manifests, last version, upload time, encoding name, tags
 * and user. Two subclasses carry the package body either as an encoded string or as a URI.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.Online.Central.Public.Tokens
{
    public class ItemManifestToken : KeyToken
    {
        public bool IsCompressed { get; set; }
        public string Comments { get; set; }
        public string Description { get; set; }
    }

    public class AssetManifestToken : ItemManifestToken
    {
        public AssetType Kind { get; set; }

        public string Location { get; set; }
    }

    public class PackageManifestToken : ItemManifestToken
    {
        public AssetManifestToken[] Assets { get; set; }
        public int LastVersion { get; set; }
        public DateTime UploadedOn { get; set; }
        public string EncodingName { get; set; }
        public List<string> TagsList { get; set; }

        public string UserId { get; set; }
    }

    public class PackageToken : PackageManifestToken
    {
        public string EncodedContent { get; set; } 
    }

    public class LocationBasedPackageToken : PackageManifestToken
    {
        /// <summary>
        /// Typed as a URI, while each asset's Location is a plain string.
        /// </summary>
        public Uri Location { get; set; } 
    }
}
