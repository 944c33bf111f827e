using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that identifies a distinct item that is sold by an organization.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4 </para>
    /// <para />
    /// <para xml:lang="en">Being a private object held within an end-user organization, an Item description is shared with other organizations typically as an expression of interest or an offer to supply an item to customer by a seller. An item identification type is used to enable a user to describe components necessary to identify an item that is sold by an organization or an item of interest that is to be purchased within a network of organizations.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlInclude(typeof(ItemIdentificationType))]
    [XmlInclude(typeof(ItemBaseType))]
    [XmlInclude(typeof(ItemType))]
    [DataContract(Name = "ItemIdentificationBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class ItemIdentificationBaseType
    {
        private OpenIDType _id;
        private IDType _revisionID;
        private IDType _variationID;
        private string _typeCode;
        private string _actionCode;
        /// <summary>
        /// <para xml:lang="en">A non-colliding alternate key that is used by both the buyer and the supplier to identify an item.</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public OpenIDType ID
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
        /// <para xml:lang="en">An identifier for a release version of an item. This is assigned by the owner of the item.</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public IDType RevisionID
        {
            get
            {
                return _revisionID;
            }
            set
            {
                _revisionID = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">An exception to the standard usage/packaging for a specific item. This could be used to describe a substitute or alternate item that may be used in lieu of a standard item.</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public IDType VariationID
        {
            get
            {
                return _variationID;
            }
            set
            {
                _variationID = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A code that identifies the type of ItemIdentificationType identification number.</para>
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
        /// <para xml:lang="en">A code specifying the action to be applied to the ItemIdentificationType identification object.</para>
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
