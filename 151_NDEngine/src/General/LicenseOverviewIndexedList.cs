/*
 * Indexes license overviews, each wrapped in a cloud-managed node, by organization id alone. The
 * constructor registers that single key-to-list dictionary and leaves the integer and delayed
 * index maps empty. GetStringKey returns the node's OrganizationId, and GetIntKey always returns
 * 0.
 */
using System.Collections.Generic;

using NDEngine.Cloud;
using NDEngine.Cloud.Meraki.Contracts;

namespace NDEngine.General
{
    public partial class LicenseOverviewIndexedList :
        IndexedListBase<CloudManagedNode<LicenseOverview>, LicenseOverviewIndexedList.StringIndexType, LicenseOverviewIndexedList.IntIndexType>
    {
        #region Index Types

        public enum StringIndexType
        {
            OrganizationId
        }

        #endregion

        #region Ctor

        public LicenseOverviewIndexedList()
        {
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<LicenseOverview>>>>()
            {
                { StringIndexType.OrganizationId, new Dictionary<string, List<CloudManagedNode<LicenseOverview>>>() },
            };

            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<LicenseOverview>>>>();

            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<CloudManagedNode<LicenseOverview>>>>();
        }

        #endregion

        #region Overrides

        protected override int GetIntKey(IntIndexType type, CloudManagedNode<LicenseOverview> obj)
        {
            return 0;
        }

        protected override string GetStringKey(StringIndexType type, CloudManagedNode<LicenseOverview> obj)
        {
            switch (type)
            {
                case StringIndexType.OrganizationId:
                    // Read from the node wrapper, not from its REST model. A null node gives a
                    // null key, and any other index type falls through to the default null.
                    return obj?.OrganizationId;
                default:
                    return null;
            }
        }

        #endregion
    }
}
