/*
 * Verification outcomes; Valid is 0 and therefore the default value.
 */
namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public enum VerifyStatusType
    {
        Valid = 0,
        HasNonMatched = 1,
        ErrorInGetEstimate = 2
    }
}
