namespace ElterixAPI
{
    public partial class SearchCriteria
    {
        /// <summary>
        /// Each criteria object owns a zeroed native criteria block.
        /// </summary>
        public unsafe SearchCriteria()
        {
            m_pSearchCriteria = Module1.NXIQueryCriteria_Construct();
        }

        protected unsafe void ReleaseObject()
        {
            NXIQueryCriteria* criteria = m_pSearchCriteria;
            m_pSearchCriteria = null;
            if (criteria != null)
            {
                Module1.NXIQueryCriteria_Destroy(criteria);
            }
        }
    }
}
