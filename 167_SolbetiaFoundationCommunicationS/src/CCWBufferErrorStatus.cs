/*
 * Lists the error states a buffer reply can report, each serialized under a string equal to its
 * member name.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public enum CCWBufferErrorStatus
    {
        /// <summary>
        /// Unknown is the first member, so it is the value zero and the default when nothing sets a
        /// status.
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown,
        [EnumMember(Value = "BufferWithError")]
        BufferWithError,
        [EnumMember(Value = "TokenViolationError")]
        TokenViolationError,
        [EnumMember(Value = "EntityMissingError")]
        EntityMissingError,
        [EnumMember(Value = "EntityNonAccessibleError")]
        EntityNonAccessibleError
    }
}
