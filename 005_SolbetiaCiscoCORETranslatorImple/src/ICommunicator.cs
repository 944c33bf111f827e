/*
 * Declares a contract that sends input to a sub-URL and returns text through an out parameter with
 * a success flag, alongside logging and boolean setting checks.
 */
namespace Solbetia.CiscoCORE.Translator.Implementation
{
    public interface ICommunicator
    {
        bool GetResponse(string subURL, string input, out string output);
        void LogState(string prefix, string request, string response);
        bool GetResponseEx(string logPrefix, string subURL, string input, out string output);
        /// <summary>
        /// The two flags choose JSON separately for the request and the response.
        /// </summary>
        bool GetResponseEx1(string logPrefix, string subURL, string input, bool IsJsonRequest, bool IsJsonResponse, out string output);
        bool OnCheckSupported();
        bool CheckPLForByMajorLineSearch();
        bool IsGenerateInitialBundle();
        bool SupportXAAS();
        bool IsLocal();
        bool IsEmptyCridentials();
        bool IsNonValidCridentials();
    }
}
