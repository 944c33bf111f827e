/*
 * Carries a user name and a password as two serialized string members.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public class UserCridentials
    {
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}
