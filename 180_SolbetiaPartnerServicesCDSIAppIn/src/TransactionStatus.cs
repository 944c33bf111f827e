/*
 * Lists the states GetTransactionStatus on ICDSAppInterface returns, each pinned to an explicit
 * integer from 0 through 13.
 */
namespace Solbetia.PartnerServices.CDS.IAppInterface
{
    public enum TransactionStatus
    {
        Incomplete = 0,
        Ready = 1,
        Process = 2,
        Complete = 3,
        Warning = 4,
        Error = 5,
        Deleted = 6,
        Partial = 7,
        Reprocess = 8,
        CmplKtnPnd = 9,
        CmplKtnErr = 10,
        PrtlKtnPnd = 11,
        PrtlKtnErr = 12,
        Aborted = 13
    }
}
