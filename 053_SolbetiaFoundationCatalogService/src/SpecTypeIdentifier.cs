/*
 * Identifies a spec type by short id or by full name. Both are serialized as data members and can
 * be set only within this assembly.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Catalog.Services.Common
{
    [DataContract]
    public class SpecTypeIdentifier
    {
        [DataMember]
        public string SpecTypeFullName { get; internal set; }

        [DataMember]
        public short? SpecTypeId { get; internal set; }

        /// <summary>
        /// Only the id counts, so an identifier built from the full name alone stays unresolved.
        /// </summary>
        public bool IsResolved { get { return SpecTypeId != null; } }

        public SpecTypeIdentifier(short specTypeId)
        {
            SpecTypeId = specTypeId;
        }

        public SpecTypeIdentifier(string specTypeFullName)
        {
            SpecTypeFullName = specTypeFullName;
        }

        internal SpecTypeIdentifier(short? specTypeId, string specTypeFullName)
        {
            SpecTypeId = specTypeId;
            SpecTypeFullName = specTypeFullName;
        }


        public override string ToString()
        {
            return string.Format("FullName: {0}, Id: {1}", SpecTypeFullName, SpecTypeId);
        }
    }
}
