/*
 * Compares CCWLocationKey values by ConfigPath and ContainerPath, with two nulls counted as equal.
 * The hash uses ConfigPath alone, which stays consistent with Equals because equal keys always
 * share ConfigPath.
 */
using System.Collections.Generic;

namespace Solbetia.CiscoCORE.Translator.Contracts.Extensions
{
    public class CCWLocationKeyComparer : IEqualityComparer<CCWLocationKey>
    {
        public bool Equals(CCWLocationKey x, CCWLocationKey y)
        {
            if (x == null || y == null)
            {
                // True only when both are null.
                return x == y;
            }
            return x.ConfigPath == y.ConfigPath && x.ContainerPath == y.ContainerPath;
        }

        public int GetHashCode(CCWLocationKey obj)
        {
            if (obj == null)
            {
                return 0;
            }
            if (obj.ConfigPath == null)
            {
                return 0;
            }
            return obj.ConfigPath.GetHashCode();
        }
    }
}
