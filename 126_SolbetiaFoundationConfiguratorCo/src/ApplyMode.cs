/*
 * Lists two apply modes, user-applied or applied automatically.
 */
namespace Solbetia.Foundation.Configurator.Contract
{
    public enum ApplyMode
    {
        UserApply = 0,
        AutoApply = 1
    }
}
