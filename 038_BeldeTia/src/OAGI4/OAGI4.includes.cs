namespace BeldeTia.OAGI4 {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(PreferenceBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(PreferenceType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PreferenceABIEType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PreferenceABIEType : IdentificationType {
        
        private string _prioritySequenceValue;
        
        private TimePeriodType _effectiveTimePeriod;
        
        private bool _preferredIndicator;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrioritySequenceValue {
            get {
                return this._prioritySequenceValue;
            }
            set {
                this._prioritySequenceValue = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this._effectiveTimePeriod;
            }
            set {
                this._effectiveTimePeriod = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool preferredIndicator {
            get {
                return this._preferredIndicator;
            }
            set {
                this._preferredIndicator = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("EffectiveTimePeriod", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimePeriodType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TimePeriodType : TimePeriodABIEType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(TimePeriodType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimePeriodABIEType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TimePeriodABIEType {
        
        private System.Nullable<bool> _inclusiveIndicator;
        
        private string _startDateTime;
        
        private string _startTime;
        
        private string _duration;
        
        private string _endDateTime;
        
        private string _endTime;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> InclusiveIndicator {
            get {
                return this._inclusiveIndicator;
            }
            set {
                this._inclusiveIndicator = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StartDateTime {
            get {
                return this._startDateTime;
            }
            set {
                this._startDateTime = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StartTime {
            get {
                return this._startTime;
            }
            set {
                this._startTime = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Duration {
            get {
                return this._duration;
            }
            set {
                this._duration = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndDateTime {
            get {
                return this._endDateTime;
            }
            set {
                this._endDateTime = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndTime {
            get {
                return this._endTime;
            }
            set {
                this._endTime = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("CountryCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="CountryCodeType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CountryCodeType {
        
        private string _listID;
        
        private string _listAgencyID;
        
        private string _listVersionID;
        
        private string _value;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listID {
            get {
                return this._listID;
            }
            set {
                this._listID = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listAgencyID {
            get {
                return this._listAgencyID;
            }
            set {
                this._listAgencyID = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listVersionID {
            get {
                return this._listVersionID;
            }
            set {
                this._listVersionID = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("AssociatedItem", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ItemType : ItemBaseType {
        
        private ItemExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ParentReference", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParentReferenceType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ParentReferenceType : ParentReferenceBaseType {
        
        private ParentReferenceExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ParentReferenceExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(ParentReferenceType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParentReferenceBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ParentReferenceBaseType : IdentificationType {
        
        private IDType _parentID;
        
        private IDType _parentLineNumberID;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ParentID {
            get {
                return this._parentID;
            }
            set {
                this._parentID = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ParentLineNumberID {
            get {
                return this._parentLineNumberID;
            }
            set {
                this._parentLineNumberID = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ProductLeadTimeStatus", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusType : StatusBaseType {
        
        private StatusExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(StatusType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusBaseType : StatusABIEType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(StatusBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(StatusType))]
    [System.Xml.Serialization.XmlInclude(typeof(ChangeStatusBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(ChangeStatusType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusABIEType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusABIEType : IdentificationType {
        
        private OpenCodeType _code;
        
        private DescriptionType _description;
        
        private CodeType _reasonCode;
        
        private SequencedTextType[] _reason;
        
        private TimePeriodType _effectiveTimePeriod;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenCodeType Code {
            get {
                return this._code;
            }
            set {
                this._code = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DescriptionType Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType ReasonCode {
            get {
                return this._reasonCode;
            }
            set {
                this._reasonCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Reason", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SequencedTextType[] Reason {
            get {
                return this._reason;
            }
            set {
                this._reason = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this._effectiveTimePeriod;
            }
            set {
                this._effectiveTimePeriod = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("InstallUseLocation", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocationType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationType : LocationBaseType {
        
        private LocationExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LocationExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(LocationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocationBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationBaseType : LocationABIEType {
        
        private DescriptionType[] _description;
        
        private NoteType[] _note;
        
        private clm6TimeZoneCode1_TimeZoneCodeContentType _timeZoneCode;
        
        private TimePeriodType _effectiveTimePeriod;
        
        [System.Xml.Serialization.XmlElementAttribute("Description", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DescriptionType[] Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Note", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NoteType[] Note {
            get {
                return this._note;
            }
            set {
                this._note = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public clm6TimeZoneCode1_TimeZoneCodeContentType TimeZoneCode {
            get {
                return this._timeZoneCode;
            }
            set {
                this._timeZoneCode = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this._effectiveTimePeriod;
            }
            set {
                this._effectiveTimePeriod = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(LocationBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(LocationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocationABIEType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationABIEType : IdentificationType {
        
        private OpenNameType[] _name;
        
        private TextType[] _directions;
        
        private AddressType[] _address;
        
        private ContactType[] _contact;
        
        [System.Xml.Serialization.XmlElementAttribute("Name", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenNameType[] Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Directions", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType[] Directions {
            get {
                return this._directions;
            }
            set {
                this._directions = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressType[] Address {
            get {
                return this._address;
            }
            set {
                this._address = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContactType[] Contact {
            get {
                return this._contact;
            }
            set {
                this._contact = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Address", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddressType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AddressType : AddressBaseType {
        
        private AddressExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(AddressType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddressBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class AddressBaseType : IdentificationType {
        
        private OpenNameType[] _name;
        
        private NameType[] _attentionOfName;
        
        private NameType[] _careOfName;
        
        private SequencedTextType[] _addressLine;
        
        private TextType _buildingNumber;
        
        private NameType _buildingName;
        
        private NameType _blockName;
        
        private NameType _streetName;
        
        private CodeType _streetTypeCode;
        
        private TextType _floor;
        
        private TextType _unit;
        
        private TextType _stairCase;
        
        private TextType _door;
        
        private TextType _postOfficeBox;
        
        private IDType[] _deliveryPointID;
        
        private IDType _plotID;
        
        private NameType _cityName;
        
        private OpenNameType[] _citySubDivisionName;
        
        private CountrySubDivisionCodeType[] _countrySubDivisionCode;
        
        private CountryCodeType _countryCode;
        
        private CodeType _postalCode;
        
        private StatusType _status;
        
        private PreferenceType[] _preference;
        
        private string _languageCode;
        
        [System.Xml.Serialization.XmlElementAttribute("Name", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenNameType[] Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AttentionOfName", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType[] AttentionOfName {
            get {
                return this._attentionOfName;
            }
            set {
                this._attentionOfName = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CareOfName", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType[] CareOfName {
            get {
                return this._careOfName;
            }
            set {
                this._careOfName = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AddressLine")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SequencedTextType[] AddressLine {
            get {
                return this._addressLine;
            }
            set {
                this._addressLine = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType BuildingNumber {
            get {
                return this._buildingNumber;
            }
            set {
                this._buildingNumber = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType BuildingName {
            get {
                return this._buildingName;
            }
            set {
                this._buildingName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType BlockName {
            get {
                return this._blockName;
            }
            set {
                this._blockName = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType StreetName {
            get {
                return this._streetName;
            }
            set {
                this._streetName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType StreetTypeCode {
            get {
                return this._streetTypeCode;
            }
            set {
                this._streetTypeCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType Floor {
            get {
                return this._floor;
            }
            set {
                this._floor = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType Unit {
            get {
                return this._unit;
            }
            set {
                this._unit = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType StairCase {
            get {
                return this._stairCase;
            }
            set {
                this._stairCase = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType Door {
            get {
                return this._door;
            }
            set {
                this._door = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType PostOfficeBox {
            get {
                return this._postOfficeBox;
            }
            set {
                this._postOfficeBox = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DeliveryPointID")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType[] DeliveryPointID {
            get {
                return this._deliveryPointID;
            }
            set {
                this._deliveryPointID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType PlotID {
            get {
                return this._plotID;
            }
            set {
                this._plotID = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType CityName {
            get {
                return this._cityName;
            }
            set {
                this._cityName = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CitySubDivisionName", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenNameType[] CitySubDivisionName {
            get {
                return this._citySubDivisionName;
            }
            set {
                this._citySubDivisionName = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CountrySubDivisionCode", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CountrySubDivisionCodeType[] CountrySubDivisionCode {
            get {
                return this._countrySubDivisionCode;
            }
            set {
                this._countrySubDivisionCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CountryCodeType CountryCode {
            get {
                return this._countryCode;
            }
            set {
                this._countryCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType PostalCode {
            get {
                return this._postalCode;
            }
            set {
                this._postalCode = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusType Status {
            get {
                return this._status;
            }
            set {
                this._status = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Preference")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PreferenceType[] Preference {
            get {
                return this._preference;
            }
            set {
                this._preference = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string languageCode {
            get {
                return this._languageCode;
            }
            set {
                this._languageCode = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("CountrySubDivisionCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="CountrySubDivisionCodeType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CountrySubDivisionCodeType {
        
        private string _listID;
        
        private string _listAgencyID;
        
        private string _listVersionID;
        
        private string _typeCode;
        
        private string _value;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listID {
            get {
                return this._listID;
            }
            set {
                this._listID = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listAgencyID {
            get {
                return this._listAgencyID;
            }
            set {
                this._listAgencyID = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listVersionID {
            get {
                return this._listVersionID;
            }
            set {
                this._listVersionID = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string typeCode {
            get {
                return this._typeCode;
            }
            set {
                this._typeCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Contact", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ContactType : ContactBaseType {
        
        private ContactExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContactExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlInclude(typeof(ContactType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ContactBaseType : ContactABIEType {
        
        private TimePeriodType _effectiveTimePeriod;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this._effectiveTimePeriod;
            }
            set {
                this._effectiveTimePeriod = value;
            }
        }
    }
}
