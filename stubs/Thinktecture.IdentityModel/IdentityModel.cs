// Stands in for the two Thinktecture.IdentityModel members that 118's Client calls: the username WS-Trust binding
// (its security mode only chooses http or https; the message credential travels in the WS-Trust request) and the
// console helper that writes a line in yellow.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;

namespace Thinktecture.IdentityModel.WSTrust
{
    public class UserNameWSTrustBinding : Binding
    {
        public UserNameWSTrustBinding() : this(SecurityMode.Message) { }
        public UserNameWSTrustBinding(SecurityMode securityMode) { SecurityMode = securityMode; }

        public SecurityMode SecurityMode { get; set; }
        public override string Scheme => SecurityMode == SecurityMode.Transport || SecurityMode == SecurityMode.TransportWithMessageCredential ? "https" : "http";

        public override BindingElementCollection CreateBindingElements()
        {
            return new BindingElementCollection
            {
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8),
                Scheme == "https" ? new HttpsTransportBindingElement() : new HttpTransportBindingElement()
            };
        }
    }
}

namespace Thinktecture.IdentityModel.Extensions
{
    public static class ConsoleExtensions
    {
        public static void ConsoleYellow(string text)
        {
            var old = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(text);
            Console.ForegroundColor = old;
        }
    }
}
