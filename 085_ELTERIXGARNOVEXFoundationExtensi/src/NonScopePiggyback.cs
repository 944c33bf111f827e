/*
 * A piggyback that finds its row as the first son for which IsRow is true, or null if there is
 * none. Its parent is treated as a NonScopeConfiguration.
 */
using System.Linq;

using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public abstract class NonScopePiggyback : Piggyback
    {
        protected NonScopePiggyback(Device nonScopePiggy) : base(nonScopePiggy)
        {
        }

        public Row Row
        {
            get
            {
                Device row = TheDevice.GetSons(false).Cast<Device>().Where(child => child.IsRow()).FirstOrDefault();
                if (row == null) return null;
                return row.AsRow();
            }
        }

        public NonScopeConfiguration Configuration => TheDevice.Parent.AsNonScopeConfiguration();
    }
}
