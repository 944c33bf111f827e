/*
 * Declares calls that send input to a sub-URL and report success with text output, plus a logging
 * call and capability flags.
 */
namespace Solbetia.Foundation.CCWConfigurator
{
    public interface IBeldeTia
    {
        bool GetResponse(string subURL, string input, out string output);

        void LogState(string prefix, string request, string response);

        bool GetResponseEx(string logPrefix, string subURL, string input, out string output);

        bool OnCheckSupported();

        bool GenerateInitialBundle();

        bool IsLocal();
    }
}
