/*
 * Wraps the same native field pointer as the table field that creates it.
 */
namespace NnetGEventSink
{
    public partial class DxNetActionTbl : IDxNetActionTbl
    {
        private unsafe GField* m_pSource;

        public unsafe DxNetActionTbl(GField* pSource)
        {
            m_pSource = pSource;
        }
    }
}
