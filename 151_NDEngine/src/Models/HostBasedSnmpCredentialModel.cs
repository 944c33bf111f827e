/*
 * Extends SNMP credentials with a host name, falling back to fixed default host and port constants
 * when the host is empty or the port is not positive.
 */
using Newtonsoft.Json;

namespace NDEngine.Models
{
    public class HostBasedSnmpCredentialModel : SnmpCredentialModel
    {
        public static readonly string MerakiDefaultHost = "snmp.meraki.com";
        public static readonly int MerakiDefaultPort = 16100;
        public string HostName { get; set; }

        public string GetHostName()
        {
            if(string.IsNullOrEmpty(HostName))
            {
                return MerakiDefaultHost;
            }
            return HostName;
        }

        /// <summary>
        /// Base Port starts at 161, so the default here applies only when Port is set to 0 or
        /// below.
        /// </summary>
        public virtual int GetPort()
        {
            if(Port <= 0)
            {
                return MerakiDefaultPort;
            }
            return Port;
        }

        /// <summary>
        /// Prefixes the base text with the effective host, for example "host: V2 public".
        /// </summary>
        public override string TextToDisplay => (string.IsNullOrEmpty(HostName)? MerakiDefaultHost:HostName)+": "+base.TextToDisplay;
    }
}
