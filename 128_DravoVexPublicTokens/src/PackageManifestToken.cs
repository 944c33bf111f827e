/*
 * Package manifest listing asset manifests, latest version number, upload time, encoding name,
 * tags and a user id.
 */
using System;
using System.Collections.Generic;

namespace DravoVex.Public.Tokens {
    public class PackageManifestToken : ItemManifestToken {
        public AssetManifestToken[] Assets { get; set; }
        public int LastVersion { get; set; }
        public DateTime UploadedOn { get; set; }        
        /// <summary>
        /// Names the encoding used by PackageToken's Base64 EncodedContent.
        /// </summary>
        public string EncodingName { get; set; }
        public List<string> TagsList { get; set; }
        public string UserId { get; set; }
    }
}
