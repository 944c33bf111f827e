/*
 * Lists the possible outcomes of a user price list import: failure, success or declined
 * confirmation.
 */
namespace ImportPricelist
{
    public enum EImportResult
    {
        Failed,
        Success,
        Unconfirmed,
    }
}
