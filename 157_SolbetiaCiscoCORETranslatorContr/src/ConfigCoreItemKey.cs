/*
 * Defines a two-part decimal key that sorts first by SelectionSequense and then by
 * SequencePerIndex, and that is equal to another key only when both parts match.
 * ConfigCoreItemKeyMap is a dictionary keyed by it, whose lookups go through a comparer that
 * forwards to the key's own Equals and GetHashCode.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.CiscoCORE.Translator.Contracts.Extensions
{
    public class ConfigCoreItemKey : IComparable<ConfigCoreItemKey>, IEquatable<ConfigCoreItemKey>
    {
        public decimal SelectionSequense { get; set; }
        public decimal SequencePerIndex { get; set; }

        public int CompareTo(ConfigCoreItemKey obj)
        {
            if (obj == null)
            {
                // A null argument sorts after this instance.
                return -1;
            }

            int q = this.SelectionSequense.CompareTo(obj.SelectionSequense);
            if (q != 0)
            {
                return q;
            }

            if (this.SequencePerIndex == obj.SequencePerIndex)
            {
                return 0;
            }

            return (this.SequencePerIndex > obj.SequencePerIndex) ? 1 : -1;
        }

        public bool Equals(ConfigCoreItemKey other)
        {
            if (other == null)
            {
                return false;
            }
            return (other.SequencePerIndex == SequencePerIndex) && (other.SelectionSequense == SelectionSequense);
        }

        public override int GetHashCode()
        {
            // Keys whose parts are swapped, such as (1,2) and (2,1), get the same hash, but Equals
            // still tells them apart.
            return SequencePerIndex.GetHashCode() + SelectionSequense.GetHashCode();
        }
    }

    internal class ConfigCoreItemKeyMapComparer : IEqualityComparer<ConfigCoreItemKey>
    {
        public bool Equals(ConfigCoreItemKey x, ConfigCoreItemKey y)
        {
            // Forwards to Equals on x, so x must not be null; a null y yields false.
            return x.Equals(y);
        }

        public int GetHashCode(ConfigCoreItemKey obj)
        {
            return obj.GetHashCode();
        }
    }

    public class ConfigCoreItemKeyMap<T> : Dictionary<ConfigCoreItemKey, T>
    {
        public ConfigCoreItemKeyMap() : base(new ConfigCoreItemKeyMapComparer())
        {

        }
    }
}
