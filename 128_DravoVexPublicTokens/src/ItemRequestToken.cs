/*
 * Adds a resource type and a version to a keyed request; Version is nullable, so it may be
 * omitted.
 */
using System;
using DravoVex.Public.Tokens;

namespace DravoVex.Public.Tokens {
    public class ItemRequestToken : KeyToken {
        public ResourceType ResourceType { get; set; }
        public int? Version { get; set; }
    }
}
