/*
 * Indexes license headers, each wrapped in a cloud-managed node, by organization, network and
 * device serial. The constructor registers a key-to-list dictionary for each of the three string
 * key types. GetStringKey reads the matching value from the node or from its REST model. No
 * integer or delayed indexes are registered, and GetIntKey always returns 0.
 */
using System.Collections.Generic;

using NDEngine.Cloud;
using NDEngine.Cloud.Meraki.Contracts;

namespace NDEngine.General
{
    public partial class LicenseHeaderIndexedList :
        IndexedListBase<CloudManagedNode<LicenseHeader>, LicenseHeaderIndexedList.StringIndexType, LicenseHeaderIndexedList.IntIndexType>
    {
        #region Index Types

        public enum StringIndexType
        {
            OrganizationId,
            NetworkId,
            SerialNumber,
        }

        #endregion

        #region Ctor

        public LicenseHeaderIndexedList()
        {
            // Lists let several licenses share one organization or network id.
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<LicenseHeader>>>>()
            {
                { StringIndexType.OrganizationId, new Dictionary<string, List<CloudManagedNode<LicenseHeader>>>() },
                { StringIndexType.NetworkId, new Dictionary<string, List<CloudManagedNode<LicenseHeader>>>() },
                { StringIndexType.SerialNumber, new Dictionary<string, List<CloudManagedNode<LicenseHeader>>>() },
            };

            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<LicenseHeader>>>>();

            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<CloudManagedNode<LicenseHeader>>>>();
        }

        #endregion

        #region Overrides

        protected override int GetIntKey(IntIndexType type, CloudManagedNode<LicenseHeader> obj)
        {
            return 0;
        }

        protected override string GetStringKey(StringIndexType type, CloudManagedNode<LicenseHeader> obj)
        {
            switch (type)
            {
                case StringIndexType.OrganizationId:
                    return obj?.OrganizationId;

                case StringIndexType.NetworkId:
                    return obj?.RestAPIModel?.networkId;

                case StringIndexType.SerialNumber:
                    // The serial is read from deviceSerial on the license model. A null node or
                    // model yields a null key.
                    return obj?.RestAPIModel?.deviceSerial;

                default:
                    return null;
            }
        }

        #endregion
    }
}
