/*
 * Indexes organization headers by organization id in a single key-to-list dictionary.
 * OrganizationHeader is stored directly rather than inside a cloud-managed node, so GetStringKey
 * reads its id field. The integer and delayed index maps start empty.
 */
using System.Collections.Generic;
using NDEngine.Cloud.Meraki.Contracts;

namespace NDEngine.General
{
    public partial class OrganizatioHeaderIndexedList :
        IndexedListBase<OrganizationHeader, OrganizatioHeaderIndexedList.StringIndexType, OrganizatioHeaderIndexedList.IntIndexType>
    {
        #region Index Types

        public enum StringIndexType
        {
            OrganizationId
        }

        #endregion

        #region Ctor

        public OrganizatioHeaderIndexedList()
        {
            stringIndexes = new Dictionary<StringIndexType, Dictionary<string, List<OrganizationHeader>>>()
            {
                { StringIndexType.OrganizationId, new Dictionary<string, List<OrganizationHeader>>() },
            };

            stringDelayedIndexes = new Dictionary<StringIndexType, Dictionary<string, List<OrganizationHeader>>>();

            intIndexes = new Dictionary<IntIndexType, Dictionary<int, List<OrganizationHeader>>>();
        }

        #endregion

        #region Overrides

        protected override int GetIntKey(IntIndexType type, OrganizationHeader obj)
        {
            return 0;
        }

        protected override string GetStringKey(StringIndexType type, OrganizationHeader obj)
        {
            switch (type)
            {
                case StringIndexType.OrganizationId:
                    // A null header gives a null key, and any other index type falls through to
                    // the default null.
                    return obj?.id;
                default:
                    return null;
            }
        }

        #endregion
    }
}
