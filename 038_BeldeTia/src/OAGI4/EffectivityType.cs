using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that describes the time and other conditions under which an associated property is valid or applies.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4 </para>
    /// <para />
    /// <para xml:lang="en">An effectivity is an association entity used to represent the effect of various concepts that are applicable to a construction role (e.g., an item, item structure revision, or property) at some level of specificity in terms of the assignment reason for some period of time using specific conditions. It represents who has what level of right as attribute to an entity, for some period of time in some location. It applies a qualification to a data role-to-data role association and the qualification includes a qualification type code to describe what type of qualification is applied, a location where the qualification to the association is important, a preference time period to apply, a preference code list to indicate if a data role is firm, planned, maximum, minimum, or for forecasting purposes and conditions that qualify the use of the entity instance. </para>
    /// </remarks>
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Effectivity", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [SerializableAttribute()]
    [DataContract(Name = "EffectivityType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class EffectivityType : EffectivityBaseType
    {
        private EffectivityExtensionType[] _extension;
        /// <summary>
        /// <para xml:lang="en">An extension of the EffectivityType entity, including the capability to extend any entity or object with additional elements or attributes.</para>
        /// </summary>
        [XmlElementAttribute("Extension")]
        [DataMember]
        public EffectivityExtensionType[] Extension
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
