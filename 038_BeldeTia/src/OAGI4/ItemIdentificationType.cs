using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that identifies a distinct class of items that are sold by an organization.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4 </para>
    /// <para />
    /// <para xml:lang="en">An item identification type is used to enable a user to describe a distinct item grouping or categorization that is sold by an organization or an item categorization group created for trading purposes based on a specific item life cycle stage (e.g., active, service, replenishable, historical, obsolete, superseded, etc.). Note that the item class id is used to uniquely identify a stream of transactions for the created class in the buyer and seller systems. This capability is useful for managing the business context related to the item class either as a safety stock item or as a non-stocked item. The ID provided in this instance is a ID that is provided by the organization that creates the business context for the item class.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("ItemClassIdentification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "ItemIdentificationType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class ItemIdentificationType : ItemIdentificationBaseType
    {
        private ItemIdentificationExtensionType[] _extension;
        /// <summary>
        /// <para xml:lang="en">An extension of the ItemIdentificationType, including the capability to extend any entity or object with additional elements or attributes.</para>
        /// </summary>
        [XmlElementAttribute("Extension")]
        [DataMember]
        public ItemIdentificationExtensionType[] Extension
        {
            get
            {
                return _extension;
            }
            set
            {
                _extension = value;
            }
        }
    }
}
