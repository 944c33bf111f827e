/*
 * A serializable message text paired with a severity; the parameterless constructor leaves Message
 * null and Severity at its enum default.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    public class OperationMessage
    {
        public OperationMessage()
        {
        }

        public OperationMessage(string message, MessageSeverity severity)
        {
            Message = message;
            Severity = severity;
        }

        [DataMember]
        public MessageSeverity Severity{ get; set; }

        [DataMember]
        public string Message{ get; set; }
    }
}
