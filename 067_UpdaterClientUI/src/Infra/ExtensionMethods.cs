/*
 * Extension that is true when a sequence is null or has no element; Any stops after reading one
 * element.
 */
using System.Collections.Generic;
using System.Linq;

namespace UpdaterClientUI.Infra
{
    public static class ExtensionMethods
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
        {
            return collection == null || !collection.Any();
        }
    }
}
