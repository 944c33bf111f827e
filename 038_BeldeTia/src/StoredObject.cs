/*
 * Pairs a key with its response so a stored record can be checked against the requested key when
 * read back.
 */
using System;
using System.Runtime.Serialization;

namespace BeldeTia
{
    [DataContract]
    public class StoredObject<KeyToCompare, Response> where KeyToCompare : class, ICloneable, IEquatable<KeyToCompare> where Response : class
    {
        [DataMember]
        public KeyToCompare Key { get; set; }
        [DataMember]
        public Response Value { get; set; }
    }
}
