/*
 * Data-only request and response shapes. Each request extends the key token with a resource type
 * and an optional version. Subclasses add an asset's package key and kind, a date range with a
 * company name for three analytics queries, or a tag list to update.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.Online.Central.Public.Tokens
{
    public class ItemRequestToken : KeyToken
    {
        public ResourceType ResourceType { get; set; }
        /// <summary>
        /// Nullable, so a request may carry no version at all.
        /// </summary>
        public int? Version { get; set; }
    }

    public class AssetRequestToken : ItemRequestToken
    {
        public string PackageKey { get; set; } 
        public AssetType Kind { get; set; } 
    }

    public class AnalyticsProjectRequestToken : ItemRequestToken
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string CompanyName { get; set; }
    }

    public class AnalyticsBomTotalRequestToken : ItemRequestToken
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string CompanyName { get; set; }
    }

    public class AnalyticsDxRequestToken : ItemRequestToken
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string CompanyName { get; set; }
    }

    public class TagsUpdateRequestToken : ItemRequestToken
    {
        public List<string> TagsList { get; set; }
    }

    /// <summary>
    /// Not a key token: carries the item's tags and a separate parent tag list.
    /// </summary>
    public class GetItemTagsResponseToken
    {
        public List<string> TagsList { get; set; }
        public List<string> ParentTagsList { get; set; }
    }

    public enum ResourceType : byte
    {
        Package = 0,
        Version = 1,
        Asset = 2
    }
}
