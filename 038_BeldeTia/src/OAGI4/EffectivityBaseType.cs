using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that describes the time and other conditions under which an associated item applies.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4 </para>
    /// <para />
    /// <para xml:lang="en">An effectivity is an association entity used to represent the effect of various conditions that are applicable to a construction role (e.g., an item or property) at some level of specificity in terms of the assignment reason for some period of time using specific conditions. It represents who has what level of right as attribute to an entity, for some period of time in some location. It applies a qualification to a data role-to-data role association and the qualification includes a qualification type code to describe what type of qualification is applied, a location where the qualification to the association is important, a preference time period to apply, a preference code list to indicate if a data role is firm, planned, maximum, minimum, or for forecasting purposes and conditions that qualify the use of the entity instance. </para>
    /// </remarks>
    [XmlIncludeAttribute(typeof(EffectivityType))]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [DataContract(Name = "EffectivityBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class EffectivityBaseType : IdentificationType
    {
        private OpenNameType[] _name;
        private PreferenceType _preference;
        private TimePeriodType[] _effectiveTimePeriod;
        /// <summary>
        /// <para xml:lang="en">A name, which could be textual, graphical, or both; and can be used by a natural person to identify and label this instance of Effectivity.</para>
        /// </summary>
        [XmlElementAttribute("Name", IsNullable = true)]
        [DataMember]
        public OpenNameType[] Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A relative value provided by a supplier, buyer or other party to guide manufacturing and/or supply network entities in favoring specific Associations with the containing construct when planning manufacturing or supply networks; higher values represent higer level of preference.</para>
        /// </summary>
        [DataMember]
        public PreferenceType Preference
        {
            get
            {
                return _preference;
            }
            set
            {
                _preference = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A period of time in which the effectivity, or other characteristic is applicable for construction.</para>
        /// </summary>
        [XmlElementAttribute("EffectiveTimePeriod")]
        [DataMember]
        public TimePeriodType[] EffectiveTimePeriod
        {
            get
            {
                return _effectiveTimePeriod;
            }
            set
            {
                _effectiveTimePeriod = value;
            }
        }
    }
}
