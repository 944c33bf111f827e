/*
 * Pairs two option groups, one for options to add and one for options to remove, and creates both
 * as empty groups when the object is constructed in code.
 */
using System.Runtime.Serialization;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class ErrorCorrectionData
    {
        public ErrorCorrectionData() : base()
        {
            // Created here so callers can add options without null checks; a deserialized instance
            // gets whatever was sent, possibly null.
            OptionsToAdd = new ExtendedOptionalGroup();
            OptionsToRemove = new ExtendedOptionalGroup();
        }

        [DataMember]
        public ExtendedOptionalGroup OptionsToAdd { get; set; }

        [DataMember]
        public ExtendedOptionalGroup OptionsToRemove { get; set; }
    }
}
