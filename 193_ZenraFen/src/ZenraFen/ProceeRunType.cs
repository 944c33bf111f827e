/*
 * Lists three output kinds numbered from 1, so zero matches none of them.
 */
namespace ZenraFen
{
    public enum ProceeRunType
    {
        EXCEL = 1,
        DOCUMENT = 2,
        MHT = 3
    }
}
