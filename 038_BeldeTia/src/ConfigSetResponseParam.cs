/*
 * Holds the outcome of a config-set request: identifiers, name, error text and the raw request and
 * response buffers. CommunicationError stays null unless the error-taking constructor is used or
 * it is set later.
 */
using static BeldeTia.CCWEngineOAGI;

namespace BeldeTia
{
    public class ConfigSetResponseParam
    {
        public string ConfigSetID { get; set; }
        public string AccessKey { get; set; }
        public string ErrorMsg { get; set; }
        public string Name { get; set; }
        public CommunicationError CommunicationError { get; set; } // Null if no communication error happened
        public string ResponseBuffer { get; set; }
        public string RequestBuffer { get; set; }
        public ConfigSetResponseParam() 
        {
            this.CommunicationError = null;
        }
        public ConfigSetResponseParam(CommunicationError err)
        {
            this.CommunicationError = err;
        }
    }
}
