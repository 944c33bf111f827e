namespace ElterixAPI
{
    public partial class Action
    {
        public unsafe Action(void* pSorceObj): base(pSorceObj)
        {
            m_pAction = (ElterixAction*)pSorceObj;
        }

        /// <summary>
        /// The action is borrowed from the host, which owns it: only the wrapper's pointer is
        /// dropped.
        /// </summary>
        private unsafe void ReleaseObject()
        {
            m_pAction = null;
        }
    }
}
