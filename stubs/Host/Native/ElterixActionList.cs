// Stands in for the native host's MFC CList of ElterixAction pointers: head, tail, count, free nodes and the
// blocks that hold the nodes; each node links to the next and previous ones, its element after them.
public unsafe struct ElterixActionList
{
    public int m_vtbl;
    public CNode* m_pNodeHead;
    public CNode* m_pNodeTail;
    public int m_nCount;
    public CNode* m_pNodeFree;
    public CPlex* m_pBlocks;
    public int m_nBlockSize;

    public struct CNode
    {
        public CNode* pNext;
        public CNode* pPrev;
    }
}
