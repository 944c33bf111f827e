/*
 * Initialization response: the inherited XAASTerms members plus an optional communication error.
 */
namespace BeldeTia.Contract
{
    public class InitXAASResponse : XAASTerms
    {
        public CommunicationError Error { get; set; }
    }
}
