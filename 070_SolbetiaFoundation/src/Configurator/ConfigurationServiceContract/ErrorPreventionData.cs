/*
 * Carries the result of an error-prevention check: a validity flag, an allowed quantity range and
 * a list of messages, the list starting empty when the object is constructed in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class ErrorPreventionData
    {
        public ErrorPreventionData() : base()
        {
            // Deserialized instances skip this constructor, so ErrorMessages can still be null if
            // the sender omitted it.
            ErrorMessages = new List<string>();
        }

        [DataMember]
        public Boolean IsValid { get; set; }
        [DataMember]
        public Int32 MaximumQuantity { get; set; }
        [DataMember]
        public Int32 MinimumQuantity { get; set; }
        [DataMember]
        public List<string> ErrorMessages { get; set; }

    }
}
