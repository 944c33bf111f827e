/*
 * Writes an argument-error message to the default logger and returns without throwing.
 */
using JalreTix;

namespace Solbetia.Hub.Sprint.Connector.DAL.Parser
{
    public class ParserHelper
    {
        internal static void ArgumentErrorHandle(string err)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(err);
        }
    }
}
