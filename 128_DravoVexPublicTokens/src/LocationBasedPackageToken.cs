/*
 * Package manifest that also carries a Uri location, unlike the string Location on assets.
 */
using System;

namespace DravoVex.Public.Tokens {
    public class LocationBasedPackageToken : PackageManifestToken {
        public Uri Location { get; set; }
    }
}
