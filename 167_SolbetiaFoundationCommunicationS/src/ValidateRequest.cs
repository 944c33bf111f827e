/*
 * Adds to the base product tree list request the rules to skip and a flag asking for error
 * prevention.
 */
using System.Runtime.Serialization;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public class ValidateRequest : BaseProductTreeListRequest
    {
        [DataMember]
        public SkipRules RulesToSkip { get; set; }

        /// <summary>
        /// A bool, so it is false when the caller leaves it unset.
        /// </summary>
        [DataMember]
        public bool PerformErrorPrevention { get; set; }
    }
}
