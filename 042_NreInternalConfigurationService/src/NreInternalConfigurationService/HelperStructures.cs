/*
 * Holds a fixed, shared set of two attribute names, filled once by the static constructor, that
 * other code can read to decide which attributes to present.
 */
using System.Collections.Generic;

namespace NreInternalConfigurationService
{
    internal class HelperStructures
    {
        static HashSet<string> s_ListOfAttributesToPresent;

        static HelperStructures()
        {
            s_ListOfAttributesToPresent = new HashSet<string>();
            s_ListOfAttributesToPresent.Add(".ImportedUnitOfMeasure");
            s_ListOfAttributesToPresent.Add(".ImportedChargeType");
        }

        /// <summary>
        /// The same set instance is returned each time, so callers who change it change it for all
        /// readers.
        /// </summary>
        public static HashSet<string> ListOfAttributesToPresent
        {
            get
            {
                return s_ListOfAttributesToPresent;
            }
        }
    }
}
