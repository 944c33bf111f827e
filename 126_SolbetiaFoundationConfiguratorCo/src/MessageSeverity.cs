/*
 * Lists message severities. The numbers do not follow seriousness: Critical is 4, above
 * Information at 3, while Error is 0.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public enum MessageSeverity
    {
        [EnumMemberAttribute]
        Error = 0,
        [EnumMemberAttribute]
        Warning = 1,
        [EnumMemberAttribute]
        Suggestion = 2,
        [EnumMemberAttribute]
        Information = 3,
        [EnumMemberAttribute]
        Critical = 4
    }
}
