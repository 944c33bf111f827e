using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">A collection of alternate identifiers for an object.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.0</para>
    /// <para />
    /// <para xml:lang="en">An identifier is a keys used to uniquely identify instances of an object within a scope and for a period of time. A series of Identifier Types are supported to distinguish the use, authority and type of identification. For a given identifier value, when the source, owner, or relative meaning of the identifier is not implicit, it shall be explicit. For example, in a given collection of persons, it's clear that all are legal persons and so the identifier is a driver's license number, passport number, or any other number unique to that person. On the other hand, for a given collection of persons, the identifier could be any one of their unique numbers (e.g., driver's license number, passport number etc.) An example of where the source of the identifier is explicit is when the collection of persons is heterogeneous with respect to the company's (the one consuming the BOD) role. For example, this collection may include: driver (with a drivers license number); customer (with a customer number); or vendor (with a vendor number). When the identifier source scheme is ambiguous, the use of identifiers shall be qualified to document the domain of the identifier value.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlInclude(typeof(ConfiguredItemBaseType))]
    [XmlInclude(typeof(ConfiguredItemType))]
    [XmlInclude(typeof(ParentReferenceBaseType))]
    [XmlInclude(typeof(ParentReferenceType))]
    [XmlInclude(typeof(MessageBaseType))]
    [XmlInclude(typeof(MessageType))]
    [XmlInclude(typeof(LocationABIEType))]
    [XmlInclude(typeof(LocationBaseType))]
    [XmlInclude(typeof(LocationType))]
    [XmlInclude(typeof(ElectronicCommunicationBaseType))]
    [XmlInclude(typeof(ElectronicCommunicationType))]
    [XmlInclude(typeof(EMailAddressCommunicationBaseType))]
    [XmlInclude(typeof(EMailAddressCommunicationType))]
    [XmlInclude(typeof(TelephoneCommunicationBaseType))]
    [XmlInclude(typeof(TelephoneCommunicationType))]
    [XmlInclude(typeof(PersonNameBaseType))]
    [XmlInclude(typeof(PersonNameType))]
    [XmlInclude(typeof(ContactABIEType))]
    [XmlInclude(typeof(ContactBaseType))]
    [XmlInclude(typeof(ContactType))]
    [XmlInclude(typeof(ConfiguratorPathBaseType))]
    [XmlInclude(typeof(ConfiguratorPathType))]
    [XmlInclude(typeof(EffectivityBaseType))]
    [XmlInclude(typeof(EffectivityType))]
    [XmlInclude(typeof(PropertyBaseType))]
    [XmlInclude(typeof(PropertyType))]
    [XmlInclude(typeof(SpecificationBaseType))]
    [XmlInclude(typeof(SpecificationType))]
    [XmlInclude(typeof(ClassificationBaseType))]
    [XmlInclude(typeof(ClassificationType))]
    [XmlInclude(typeof(AttachedServicesBaseType))]
    [XmlInclude(typeof(AttachedServicesType))]
    [XmlInclude(typeof(PreferenceABIEType))]
    [XmlInclude(typeof(PreferenceBaseType))]
    [XmlInclude(typeof(PreferenceType))]
    [XmlInclude(typeof(StateChangeBaseType))]
    [XmlInclude(typeof(StateChangeType))]
    [XmlInclude(typeof(StatusABIEType))]
    [XmlInclude(typeof(StatusBaseType))]
    [XmlInclude(typeof(StatusType))]
    [XmlInclude(typeof(ChangeStatusBaseType))]
    [XmlInclude(typeof(ChangeStatusType))]
    [XmlInclude(typeof(AddressBaseType))]
    [XmlInclude(typeof(AddressType))]
    [DataContract(Name = "IdentificationType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class IdentificationType
    {
        private OpenIDType[] _id;
        private string _typeCode;
        private string _actionCode;
        [XmlElementAttribute("ID", IsNullable = true)]
        [DataMember]
        public OpenIDType[] ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A coded representation of the type of IdentificationType.</para>
        /// </summary>
        [XmlAttributeAttribute(DataType = "token")]
        [DataMember]
        public string typeCode
        {
            get
            {
                return _typeCode;
            }
            set
            {
                _typeCode = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A coded representation of the action applied to this object.</para>
        /// </summary>
        [XmlAttributeAttribute()]
        [DataMember]
        public string actionCode
        {
            get
            {
                return _actionCode;
            }
            set
            {
                _actionCode = value;
            }
        }
    }
}
