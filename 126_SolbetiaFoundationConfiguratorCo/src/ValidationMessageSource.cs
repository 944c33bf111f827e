/*
 * Wraps the string ID of whatever produced a validation message, serializable by data contract.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class ValidationMessageSource
    {
        string sourceId;

        [DataMember]
        public string SourceID
        {
            get { return sourceId; }
            set { sourceId = value; }
        }

        public ValidationMessageSource(string sourceID)
        {
            this.SourceID = sourceID;
        }
    }
}
