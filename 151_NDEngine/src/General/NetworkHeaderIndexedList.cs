/*
 * Indexes network headers, each wrapped in a cloud-managed node, by organization id and network
 * id. The constructor registers one key-to-list dictionary for each. GetStringKey tells the base
 * class which value to read. The integer and delayed index maps start empty, and GetIntKey always
 * returns 0.
 */
using System.Collections.Generic;

using NDEngine.Cloud;
using NDEngine.Cloud.Meraki.Contracts;

namespace NDEngine.General
{
    public partial class NetworkHeaderIndexedList :
        IndexedListBase<CloudManagedNode<NetworkHeader>, NetworkHeaderIndexedList.StringIndexType, NetworkHeaderIndexedList.IntIndexType>
    {
        #region Index Types

        public enum StringIndexType
        {
            OrganizationId,
            NetworkId,
        }

        #endregion

        #region Ctor

        public NetworkHeaderIndexedList()
        {
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<NetworkHeader>>>>()
            {
                { StringIndexType.OrganizationId, new Dictionary<string, List<CloudManagedNode<NetworkHeader>>>() },
                { StringIndexType.NetworkId, new Dictionary<string, List<CloudManagedNode<NetworkHeader>>>() },
            };

            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<CloudManagedNode<NetworkHeader>>>>();

            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<CloudManagedNode<NetworkHeader>>>>();
        }

        #endregion

        #region Overrides

        protected override int GetIntKey(IntIndexType type, CloudManagedNode<NetworkHeader> obj)
        {
            return 0;
        }

        protected override string GetStringKey(StringIndexType type, CloudManagedNode<NetworkHeader> obj)
        {
            switch (type)
            {
                case StringIndexType.OrganizationId:
                    // The organization id comes from the node wrapper rather than from the REST
                    // model.
                    return obj?.OrganizationId;

                case StringIndexType.NetworkId:
                    // The network id here is the model's own id field, whereas the other lists
                    // read networkId from their models.
                    return obj?.RestAPIModel?.id;

                default:
                    return null;
            }
        }

        #endregion
    }
}
