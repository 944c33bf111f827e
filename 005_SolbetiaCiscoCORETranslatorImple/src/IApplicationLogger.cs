/*
 * Declares a logging contract with separate informational and error message channels.
 */
namespace Solbetia.CiscoCORE.Translator.Implementation
{
    public interface IApplicationLogger
    {
        void Info(string message);

        void Error(string message);
    }
}
