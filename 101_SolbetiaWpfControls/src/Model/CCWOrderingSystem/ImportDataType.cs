/*
 * Two import kinds numbered 2 and 3, with no member for zero.
 */
namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public enum ImportDataType
    {
        CcwEstimate = 2,
        CcwQuote = 3
    }
}
