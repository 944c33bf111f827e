/*
 * Holds small shared data contracts used by the configuration service: geometry and colour values,
 * slot descriptions, typed specification items and service extras. SlotInfo and SpecInfoItem each
 * list their derived types as known types, so lists declared with the base type can carry the
 * subclasses on the wire. The DataContractSerializer does not run constructors when it
 * deserializes, so defaults set in a constructor apply only to objects built in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class Rect

        {
        /// <summary>
        /// Zeroing matches the numeric defaults; it is written out only to be explicit.
        /// </summary>
        public Rect() : base() { Left = 0; Right = 0; Top = 0; Bottom = 0; }
        /// <summary>
        /// Arguments are edges in the order left, right, top, bottom, not x, y, width, height:
        /// Rect(10, 50, 5, 20) gives Left 10, Right 50, Top 5, Bottom 20.
        /// </summary>
        public Rect(double l, double r, double t, double b) { Left = l; Right = r; Top = t; Bottom = b; }
        [DataMember]
       public double Left {get; set; }
       [DataMember]
       public double Right { get; set; }
       [DataMember]
       public double Top {get; set; }
       [DataMember]
       public double Bottom { get; set; }
    }
    [DataContract]
    public class RGB
    {
        [DataMember]
        public Byte Red {get; set; }
        [DataMember]
        public Byte Green {get; set; }
        [DataMember]
        public Byte Blue {get; set; }


    }

    [DataContract]
    public class Size
    {
        [DataMember]
        public double Width {get; set; }
        [DataMember]
        public double Height {get; set; }

    }


    [DataContract]
    [KnownType(typeof(ExtendedSlotInfo))]
    public class SlotInfo : ConfigurationItem
    {
        [DataMember]
        public string SlotName { get; set; }
        [DataMember]
        public Int32 SlotID { get; set; }
        [DataMember]
        public string NGCategory { get; set; }
    }

    [DataContract]
    public class ExtendedSlotInfo : SlotInfo
    {
        public ExtendedSlotInfo() : base()
        {
            // This default applies only to objects built with new; a deserialized ExtendedSlotInfo
            // takes its status from the incoming data or the enum's zero value.
            SlotStatus = SlotStatusType.UnOccupiedType;
        }
        [DataMember]
        public SlotStatusType SlotStatus { get; set; }
        [DataMember]
        public Boolean IsSuitableSlot { get; set; }
    }

    /// <summary>
    /// The KnownType entries let SpecInfoType.Items, declared as List&lt;SpecInfoItem&gt;, carry
    /// double-valued and string-valued items side by side.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DoubleSpecInfoItem))]
    [KnownType(typeof(StringSpecInfoItem))]
    public class SpecInfoItem
    {
        [DataMember]
        [Key]
        public Guid Id { get; set; }
        [DataMember]
        public string Name { get; set; }
    }

    [DataContract]
    public class DoubleSpecInfoItem : SpecInfoItem
    {
        [DataMember]
        public double Value { get; set; }
    }

    [DataContract]
    public class StringSpecInfoItem : SpecInfoItem
    {
        [DataMember]
        public string Value { get; set; }
    }

    [DataContract]
    public class SpecInfoType
    {
        [DataMember]
        [Key]
        public Guid Id { get; set; }
        [DataMember]
        public List<SpecInfoItem> Items { get; set; }
    }

    /// <summary>
    /// Both name lists select what a specification request asks for; either may be null when the
    /// caller leaves it unset.
    /// </summary>
    [DataContract]
    public class SpecRequestParams
    {
        [DataMember]
        public List<string> PropertyNames { get; set; }
        [DataMember]
        public List<string> AttributeNames { get; set; }
    }

    [DataContract]
    public class ServiceAdditionalDataInfo
    {
        [DataMember]
        public string Behavior { get; set; }

        [DataMember]
        public List<ExtendedAttributeGroup> AttributeGroups { get; set; }
    }
}
