/*
 * Runs the logging and validating client message inspectors on a SOAP 1.1 message, with no
 * channel, and checks what each returns, logs or throws.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Xunit;

namespace Solbetia.PartnerServices.CDS.Utils.Tests
{
    public class InspectorTests
    {
        [Fact]
        public void LogsEachRequestAndStopsOneTheValidatorRefuses()
        {
            var log = new List<string>();
            Message request = Message.CreateMessage(MessageVersion.Soap11, "getTransactionStatus", "CDS1001");
            // The callback gets a title and the message text. The returned correlation state is
            // the action name.
            object state = new LoggingClientMessageInspector((title, text) => log.Add(title + ": " + text)).BeforeSendRequest(ref request, null);
            Assert.Equal("getTransactionStatus", state);
            Assert.StartsWith("ClientRequest_getTransactionStatus: ", log[0]);
            Assert.Contains("CDS1001", log[0]);

            // When the validator accepts the text, the request passes and no correlation state is
            // returned.
            Assert.Null(new ValidationClientMessageInspector(text => text.Contains("CDS1001")).BeforeSendRequest(ref request, null));
            // A validator that refuses the message makes BeforeSendRequest throw a FaultException.
            Assert.ThrowsAny<FaultException>(() => new ValidationClientMessageInspector(text => false).BeforeSendRequest(ref request, null));
        }
    }
}
