/*
 * Compares sets of CCWLocation values as unordered multisets grouped by LocationType, and groups
 * objects by equal location sets. Each comparison method first buckets both sides by type with
 * FillMap. It then removes, for every location on this side, one matching location from the other
 * side's bucket, and fails when none matches or a bucket has leftovers. The three methods differ
 * only in which CCWLocation test decides a match. CCWLocationSetComparer wraps Equals with null
 * handling and an order-independent hash, and Revert and UpdateLocationSetMap use it to invert an
 * object-to-set map into set-to-objects lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldeTia.Contract
{
    [DataContract]
    public class CCWLocationSet : IEquatable<CCWLocationSet>
    {
        [DataMember]
        public ICollection<CCWLocation> Locations { get; set; }
        /// <summary>
        /// Returns a set holding a single InstallType location in US/CA with no city or street, for
        /// tests.
        /// </summary>
        public static CCWLocationSet GetTestLocationSet()
        {
            var ret = new CCWLocationSet();
            ret.Locations = new CCWLocation[] {
                new CCWLocation { CountryCode = "US", StateOrProvince = "CA", LocationType = CCWLocationType.InstallType }
            };
            return ret;
        }

        /// <summary>
        /// Returns one fully populated InstallType location; it is not added to any set.
        /// </summary>
        public static CCWLocation GetTestLocation() 
        {
            return new CCWLocation { CountryCode = "US", StateOrProvince = "CA", City = "San Jose", 
                LocationType = CCWLocationType.InstallType, Street1 = "100 SAMPLE STREET", ZipCode = "95000" };            
        }

        public bool Equals(CCWLocationSet other)
        {
            if (other == null)
            {
                return false;
            }
            // Two sets with null Locations count as equal; a null on only one side makes them
            // unequal in the next check.
            if (other.Locations == null && this.Locations == null)
            {
                return true;
            }
            if (this.Locations == null || other.Locations == null)
            {
                return false;
            }
            // These lists are fresh for each call, so the removals below consume only these copies
            // and never alter either Locations collection.
            var thisMap = new Dictionary<CCWLocationType, List<CCWLocation>>();
            var otherMap = new Dictionary<CCWLocationType, List<CCWLocation>>();

            FillMap(this.Locations, thisMap);
            FillMap(other.Locations, otherMap);
            // Differing numbers of distinct location types cannot match, e.g. {InstallType}
            // against {InstallType, another type}.
            if (thisMap.Count != otherMap.Count)
            {
                return false;
            }
            foreach (var eachKVP in thisMap)
            {
                List<CCWLocation> otherList = null;
                if (!otherMap.TryGetValue(eachKVP.Key, out otherList))
                {
                    return false;
                }
                // Matching is one-to-one: this [A, A] against other [A, B] takes A for the first,
                // then finds only B for the second and returns false.
                foreach (var location in eachKVP.Value)
                {
                    var cur = otherList.FirstOrDefault(cur => cur.Equals(location));
                    if (cur == null)
                    {
                        return false;
                    }
                    // List.Remove drops the first element equal to cur under the list's default
                    // equality.
                    otherList.Remove(cur);
                }
                // Locations left over in the other bucket mean the other set has more locations of
                // this type.
                if (otherList.Count == 0)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same algorithm as Equals, but locations are paired with CCWLocation.EqualName.
        /// </summary>
        public bool EqualNames(CCWLocationSet other)
        {
            if (other == null)
            {
                return false;
            }
            if (other.Locations == null && this.Locations == null)
            {
                return true;
            }
            if (this.Locations == null || other.Locations == null)
            {
                return false;
            }
            var thisMap = new Dictionary<CCWLocationType, List<CCWLocation>>();
            var otherMap = new Dictionary<CCWLocationType, List<CCWLocation>>();

            FillMap(this.Locations, thisMap);
            FillMap(other.Locations, otherMap);
            if (thisMap.Count != otherMap.Count)
            {
                return false;
            }
            foreach (var eachKVP in thisMap)
            {
                List<CCWLocation> otherList = null;
                if (!otherMap.TryGetValue(eachKVP.Key, out otherList))
                {
                    return false;
                }
                foreach (var location in eachKVP.Value)
                {
                    var cur = otherList.FirstOrDefault(cur => cur.EqualName(location));
                    if (cur == null)
                    {
                        return false;
                    }
                    // Removes exactly the matched instance by reference, since Remove would search
                    // by default equality rather than by EqualName.
                    otherList.RemoveAt(otherList.FindIndex(c => ReferenceEquals(c, cur)));
                }
                if (otherList.Count == 0)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same algorithm as Equals, but locations are paired with CCWLocation.EqualsEx.
        /// </summary>
        public bool EqualsEx(CCWLocationSet other)
        {
            if (other == null)
            {
                return false;
            }
            if (other.Locations == null && this.Locations == null)
            {
                return true;
            }
            if (this.Locations == null || other.Locations == null)
            {
                return false;
            }
            var thisMap = new Dictionary<CCWLocationType, List<CCWLocation>>();
            var otherMap = new Dictionary<CCWLocationType, List<CCWLocation>>();

            FillMap(this.Locations, thisMap);
            FillMap(other.Locations, otherMap);
            if (thisMap.Count != otherMap.Count)
            {
                return false;
            }
            foreach (var eachKVP in thisMap)
            {
                List<CCWLocation> otherList = null;
                if (!otherMap.TryGetValue(eachKVP.Key, out otherList))
                {
                    return false;
                }
                foreach (var location in eachKVP.Value)
                {
                    var cur = otherList.FirstOrDefault(cur => cur.EqualsEx(location));
                    if (cur == null)
                    {
                        return false;
                    }
                    otherList.Remove(cur);
                }
                if (otherList.Count == 0)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends each location to the list for its LocationType and creates that list the first
        /// time the type appears; input order is kept within each list. Each location must be
        /// non-null, because its LocationType is read.
        /// </summary>
        private static void FillMap(IEnumerable<CCWLocation> locations, Dictionary<CCWLocationType, List<CCWLocation>> thisMap)
        {
            foreach (var eachLocation in locations)
            {
                List<CCWLocation> list = null;
                if (!thisMap.TryGetValue(eachLocation.LocationType, out list))
                {
                    list = new List<CCWLocation>();
                    thisMap[eachLocation.LocationType] = list;
                }
                list.Add(eachLocation);
            }
        }
    }

    /// <summary>
    /// Equality comparer for dictionaries keyed by location sets; Equals treats two nulls as equal
    /// and a single null as unequal before delegating to CCWLocationSet.Equals.
    /// </summary>
    public class CCWLocationSetComparer : IEqualityComparer<CCWLocationSet>
    {
        public bool Equals(CCWLocationSet x, CCWLocationSet y)
        {
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return x.Equals(y);
        }

        /// <summary>
        /// Sums the hashes of the country codes of all locations, so the result does not depend
        /// on order, or returns the hash of "" when there are no Locations. Different sets in the
        /// same countries share a bucket.
        /// </summary>
        public int GetHashCode(CCWLocationSet obj)
        {
            if (obj == null || obj.Locations == null)
            {
                return "".GetHashCode();
            }
            int hash = 0;
            foreach (var each in obj.Locations)
            {
                var cc = (each != null && each.CountryCode != null) ? each.CountryCode : "";
                // unchecked lets the sum wrap on overflow instead of throwing, and addition keeps
                // the hash independent of location order.
                hash = unchecked(hash + cc.GetHashCode());
            }
            return hash;
        }

        /// <summary>
        /// Inverts a map of objects to location sets, grouping every key whose set compares equal.
        /// For {q1: S, q2: S2, q3: R} with S equal to S2, the result is {S: [q1, q2], R: [q3]}, and
        /// the first set instance met becomes the stored key.
        /// </summary>
        public static Dictionary<CCWLocationSet, IEnumerable<T>> Revert<T>(Dictionary<T, CCWLocationSet> inMap)
        {
            var ret = new Dictionary<CCWLocationSet, IEnumerable<T>>(new CCWLocationSetComparer());
            foreach (var eachKVP in inMap)
            {
                var obj = eachKVP.Key;
                var locationSet = eachKVP.Value;

                UpdateLocationSetMap(ret, obj, locationSet);
            }
            return ret;
        }

        /// <summary>
        /// Adds obj under locationSet in ret and creates its list on first use. Lookups use ret's
        /// own comparer. The cast requires every value in ret to be a List&lt;T&gt;, as this method
        /// creates them. A null locationSet makes TryGetValue throw.
        /// </summary>
        public static void UpdateLocationSetMap<T>(Dictionary<CCWLocationSet, IEnumerable<T>> ret, T obj, CCWLocationSet locationSet)
        {
            IEnumerable<T> objIervable = null;
            if (!ret.TryGetValue(locationSet, out objIervable))
            {
                objIervable = new List<T>();
                ret[locationSet] = objIervable;
            }
            ((List<T>)objIervable).Add(obj);
        }
    }
}
