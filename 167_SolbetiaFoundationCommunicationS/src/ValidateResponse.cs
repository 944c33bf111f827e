/*
 * Holds a list of validation result nodes and one flag reporting a token violation.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public class ValidateResponse
    {
        [DataMember]
        public List<ValidateResponseNode> ResponseList { get; set; }

        [DataMember]
        public bool CiscoTokenViolated { get; set; }
    }
}
