/*
 * Import result states; Unknown is 0, making it the default value.
 */
namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public enum ImportStatus
    {
        Unknown = 0,
        Valid = 1,
        Invalid = 2,
        Unverified = 3,
    }
}
