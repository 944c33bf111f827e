/*
 * Marks an option list as optional, mandatory or automatic.
 */
namespace Solbetia.Foundation.Configurator.Contract
{
    public enum OptionListStatus
    {
        Optional = 0,
        Mandatory = 1,
        Automatic = 2
    }
}
