/*
 * Lists the two CLI transports, Telnet and SSH, which take the default values 0 and 1.
 */
using NDEngine.Utils;
using Newtonsoft.Json;

namespace NDEngine.General
{
    public enum CliConnectionTypeEnum
    {
        Telnet,
        SSH
    }    
}
