/*
 * Wraps NLocationComparer for single comparisons and for finding a location in a collection by its
 * contents.
 */
using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class NLocationExtensions
    {
        public static bool Equals(this NLocation location, NLocation otherLocation)
        {

            // Unlike the comparer, two nulls give false here.
            if (location == null || otherLocation == null)
                return false;

            NLocationComparer comparer = new NLocationComparer();
            return comparer.Equals(location, otherLocation);
        }

        //Find a location based on its attributes, not its identity
        public static NLocation Find(this NLocation location, ICollection<NLocation> collection)
        {

            if (location == null || collection == null)
                return null;

            var comparer = new NLocationComparer();

            // Linear scan that returns the first match in the collection's enumeration order, or
            // null when nothing matches.
            foreach (var item in collection)
            {
                if (comparer.Equals(location, item))
                    return item;
            }

            return null;
        }
    }
}
