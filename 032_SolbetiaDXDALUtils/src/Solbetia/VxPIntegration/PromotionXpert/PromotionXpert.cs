namespace Solbetia.DX.DAL.Utils.Solbetia.VxPIntegration.PromotionXpert {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="alternateSKUs", Namespace="http://schemas.datacontract.org/2004/07/VARServiceDev")]
    public partial class alternateSKUs : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SKUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string altSKUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string originField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string promotionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string promotion_percentageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string subtrackField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipEndField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipPeriodField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipStartField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vip_dollar_valueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SKU {
            get {
                return this.SKUField;
            }
            set {
                if ((object.ReferenceEquals(this.SKUField, value) != true)) {
                    this.SKUField = value;
                    this.RaisePropertyChanged("SKU");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string altSKU
        {
            get
            {
                return this.altSKUField;
            }
            set
            {
                if ((object.ReferenceEquals(this.altSKUField, value) != true))
                {
                    this.altSKUField = value;
                    this.RaisePropertyChanged("altSKU");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.descriptionField, value) != true))
                {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string origin
        {
            get
            {
                return this.originField;
            }
            set
            {
                if ((object.ReferenceEquals(this.originField, value) != true))
                {
                    this.originField = value;
                    this.RaisePropertyChanged("origin");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.priceField, value) != true))
                {
                    this.priceField = value;
                    this.RaisePropertyChanged("price");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string promotion
        {
            get
            {
                return this.promotionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.promotionField, value) != true))
                {
                    this.promotionField = value;
                    this.RaisePropertyChanged("promotion");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string promotion_percentage
        {
            get
            {
                return this.promotion_percentageField;
            }
            set
            {
                if ((object.ReferenceEquals(this.promotion_percentageField, value) != true))
                {
                    this.promotion_percentageField = value;
                    this.RaisePropertyChanged("promotion_percentage");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string subtrack
        {
            get
            {
                return this.subtrackField;
            }
            set
            {
                if ((object.ReferenceEquals(this.subtrackField, value) != true))
                {
                    this.subtrackField = value;
                    this.RaisePropertyChanged("subtrack");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipEnd
        {
            get
            {
                return this.vipEndField;
            }
            set
            {
                if ((object.ReferenceEquals(this.vipEndField, value) != true))
                {
                    this.vipEndField = value;
                    this.RaisePropertyChanged("vipEnd");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipPeriod
        {
            get
            {
                return this.vipPeriodField;
            }
            set
            {
                if ((object.ReferenceEquals(this.vipPeriodField, value) != true))
                {
                    this.vipPeriodField = value;
                    this.RaisePropertyChanged("vipPeriod");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipStart
        {
            get
            {
                return this.vipStartField;
            }
            set
            {
                if ((object.ReferenceEquals(this.vipStartField, value) != true))
                {
                    this.vipStartField = value;
                    this.RaisePropertyChanged("vipStart");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vip_dollar_value
        {
            get
            {
                return this.vip_dollar_valueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.vip_dollar_valueField, value) != true))
                {
                    this.vip_dollar_valueField = value;
                    this.RaisePropertyChanged("vip_dollar_value");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="altCustomerSKU", Namespace="http://schemas.datacontract.org/2004/07/VARServiceDev")]
    public partial class altCustomerSKU : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SKUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string altSKUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string subtrackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string trackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipStartField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SKU {
            get {
                return this.SKUField;
            }
            set {
                if ((object.ReferenceEquals(this.SKUField, value) != true)) {
                    this.SKUField = value;
                    this.RaisePropertyChanged("SKU");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string altSKU {
            get {
                return this.altSKUField;
            }
            set {
                if ((object.ReferenceEquals(this.altSKUField, value) != true)) {
                    this.altSKUField = value;
                    this.RaisePropertyChanged("altSKU");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.descriptionField, value) != true)) {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string price {
            get {
                return this.priceField;
            }
            set {
                if ((object.ReferenceEquals(this.priceField, value) != true)) {
                    this.priceField = value;
                    this.RaisePropertyChanged("price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string status {
            get {
                return this.statusField;
            }
            set {
                if ((object.ReferenceEquals(this.statusField, value) != true)) {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string subtrack {
            get {
                return this.subtrackField;
            }
            set {
                if ((object.ReferenceEquals(this.subtrackField, value) != true)) {
                    this.subtrackField = value;
                    this.RaisePropertyChanged("subtrack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string track {
            get {
                return this.trackField;
            }
            set {
                if ((object.ReferenceEquals(this.trackField, value) != true)) {
                    this.trackField = value;
                    this.RaisePropertyChanged("track");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipEnd {
            get {
                return this.vipEndField;
            }
            set {
                if ((object.ReferenceEquals(this.vipEndField, value) != true)) {
                    this.vipEndField = value;
                    this.RaisePropertyChanged("vipEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipPeriod {
            get {
                return this.vipPeriodField;
            }
            set {
                if ((object.ReferenceEquals(this.vipPeriodField, value) != true)) {
                    this.vipPeriodField = value;
                    this.RaisePropertyChanged("vipPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipStart {
            get {
                return this.vipStartField;
            }
            set {
                if ((object.ReferenceEquals(this.vipStartField, value) != true)) {
                    this.vipStartField = value;
                    this.RaisePropertyChanged("vipStart");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Specializations", Namespace="http://schemas.datacontract.org/2004/07/VARServiceDev")]
    public partial class Specializations : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string specializationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Specialization[] specializationsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string specialization {
            get {
                return this.specializationField;
            }
            set {
                if ((object.ReferenceEquals(this.specializationField, value) != true)) {
                    this.specializationField = value;
                    this.RaisePropertyChanged("specialization");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Specialization[] specializations {
            get {
                return this.specializationsField;
            }
            set {
                if ((object.ReferenceEquals(this.specializationsField, value) != true)) {
                    this.specializationsField = value;
                    this.RaisePropertyChanged("specializations");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Specialization", Namespace="http://schemas.datacontract.org/2004/07/VARServiceDev")]
    public partial class Specialization : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string certificateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contactField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string expirationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string program_statusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string renewalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string roleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string certificate {
            get {
                return this.certificateField;
            }
            set {
                if ((object.ReferenceEquals(this.certificateField, value) != true)) {
                    this.certificateField = value;
                    this.RaisePropertyChanged("certificate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string contact {
            get {
                return this.contactField;
            }
            set {
                if ((object.ReferenceEquals(this.contactField, value) != true)) {
                    this.contactField = value;
                    this.RaisePropertyChanged("contact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string expiration {
            get {
                return this.expirationField;
            }
            set {
                if ((object.ReferenceEquals(this.expirationField, value) != true)) {
                    this.expirationField = value;
                    this.RaisePropertyChanged("expiration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string program_status {
            get {
                return this.program_statusField;
            }
            set {
                if ((object.ReferenceEquals(this.program_statusField, value) != true)) {
                    this.program_statusField = value;
                    this.RaisePropertyChanged("program_status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string renewal {
            get {
                return this.renewalField;
            }
            set {
                if ((object.ReferenceEquals(this.renewalField, value) != true)) {
                    this.renewalField = value;
                    this.RaisePropertyChanged("renewal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string role {
            get {
                return this.roleField;
            }
            set {
                if ((object.ReferenceEquals(this.roleField, value) != true)) {
                    this.roleField = value;
                    this.RaisePropertyChanged("role");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
