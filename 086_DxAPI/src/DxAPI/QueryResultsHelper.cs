/*
 * Passes filter queries to the active application and removes disallowed vendors in place.
 */
using System;
using BOOL = System.Boolean;
using System.Collections.Generic;
using NExpose;
using static global::Module1;

namespace DxAPI
{
    public partial class QueryResultsHelper
    {
        public QueryResultsHelper()
        {
        }

        /// <summary>
        /// Returns null and leaves the ref flag untouched when no application is active.
        /// </summary>
        public String GetFilteredFolders(ref BOOL IncludeFolderIDs)
        {
            Application objApplicaton = Application.ActiveApplication;
            if (objApplicaton != null)
            {
                return objApplicaton.GetFilteredFolders(ref IncludeFolderIDs);
            }

            return null;
        }

        /// <summary>
        /// Returns false when no application is active.
        /// </summary>
        public BOOL ShowEol()
        {
            Application objApplicaton = Application.ActiveApplication;
            if (objApplicaton != null)
            {
                return objApplicaton.ShowEol;
            }

            return false;
        }

        public unsafe void FilterVendors(Dictionary<int, String> vendors)
        {
            // Loops over a copy, because removing entries while enumerating the dictionary itself
            // throws InvalidOperationException. An entry is removed when the native check returns
            // 0.
            foreach (var vendor in new List<KeyValuePair<int, String>>(vendors))
            {
                if (QueryResultsHelper_IsVendorAllowed(CProject.GetActiveProject(), vendor.Key) == 0)
                {
                    vendors.Remove(vendor.Key);
                }
            }
        }
    }
}
