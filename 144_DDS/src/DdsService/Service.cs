namespace DDS.DdsService {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;
    
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DDSUpdatesInfo", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    [SerializableAttribute()]
    public class DDSUpdatesInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalFieldAttribute()]
        private DDS.DdsService.UpdateData[] ContentDatabaseField;
        
        [OptionalFieldAttribute()]
        private DDS.DdsService.UpdateData[] ContentFilesField;
        
        [OptionalFieldAttribute()]
        private DDS.DdsService.DbType DatabaseTypeField;
        
        [OptionalFieldAttribute()]
        private DDS.DdsService.UpdateData[] DesignXpertSoftwareField;
        
        [OptionalFieldAttribute()]
        private int LicenseExpirationRemainingDaysField;
        
        [OptionalFieldAttribute()]
        private string RunTimeIdField;
        
        [OptionalFieldAttribute()]
        private DDS.DdsService.UpdateData[] UpdaterSoftwareField;
        
        [OptionalFieldAttribute()]
        private DDS.DdsService.ErrorInfo ValidationErrorField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
        public DDS.DdsService.UpdateData[] ContentDatabase {
            get {
                return this.ContentDatabaseField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentDatabaseField, value) != true)) {
                    this.ContentDatabaseField = value;
                    this.RaisePropertyChanged("ContentDatabase");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DDS.DdsService.UpdateData[] ContentFiles {
            get {
                return this.ContentFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentFilesField, value) != true)) {
                    this.ContentFilesField = value;
                    this.RaisePropertyChanged("ContentFiles");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DDS.DdsService.DbType DatabaseType {
            get {
                return this.DatabaseTypeField;
            }
            set {
                if ((this.DatabaseTypeField.Equals(value) != true)) {
                    this.DatabaseTypeField = value;
                    this.RaisePropertyChanged("DatabaseType");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DDS.DdsService.UpdateData[] DesignXpertSoftware {
            get {
                return this.DesignXpertSoftwareField;
            }
            set {
                if ((object.ReferenceEquals(this.DesignXpertSoftwareField, value) != true)) {
                    this.DesignXpertSoftwareField = value;
                    this.RaisePropertyChanged("DesignXpertSoftware");
                }
            }
        }
        
        [DataMemberAttribute()]
        public int LicenseExpirationRemainingDays {
            get {
                return this.LicenseExpirationRemainingDaysField;
            }
            set {
                if ((this.LicenseExpirationRemainingDaysField.Equals(value) != true)) {
                    this.LicenseExpirationRemainingDaysField = value;
                    this.RaisePropertyChanged("LicenseExpirationRemainingDays");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string RunTimeId {
            get {
                return this.RunTimeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.RunTimeIdField, value) != true)) {
                    this.RunTimeIdField = value;
                    this.RaisePropertyChanged("RunTimeId");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DDS.DdsService.UpdateData[] UpdaterSoftware {
            get {
                return this.UpdaterSoftwareField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdaterSoftwareField, value) != true)) {
                    this.UpdaterSoftwareField = value;
                    this.RaisePropertyChanged("UpdaterSoftware");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DDS.DdsService.ErrorInfo ValidationError {
            get {
                return this.ValidationErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.ValidationErrorField, value) != true)) {
                    this.ValidationErrorField = value;
                    this.RaisePropertyChanged("ValidationError");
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
    
    /// <summary>
    /// Данные обновления файла
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="UpdateData", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    [SerializableAttribute()]
    public class UpdateData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalFieldAttribute()]
        private System.Version FromVersionField;
        
        [OptionalFieldAttribute()]
        private string HashField;
        
        [OptionalFieldAttribute()]
        private System.Version ToVersionField;
        
        [OptionalFieldAttribute()]
        private string UrlField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
        public System.Version FromVersion {
            get {
                return this.FromVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.FromVersionField, value) != true)) {
                    this.FromVersionField = value;
                    this.RaisePropertyChanged("FromVersion");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Hash {
            get {
                return this.HashField;
            }
            set {
                if ((object.ReferenceEquals(this.HashField, value) != true)) {
                    this.HashField = value;
                    this.RaisePropertyChanged("Hash");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.Version ToVersion {
            get {
                return this.ToVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ToVersionField, value) != true)) {
                    this.ToVersionField = value;
                    this.RaisePropertyChanged("ToVersion");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Url {
            get {
                return this.UrlField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlField, value) != true)) {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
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

    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DDSClient : System.ServiceModel.ClientBase<IDDS>, IDDS {
        
        public DDSClient() {
        }
        
        public DDSClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DDSClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DDSClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DDSClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Получение информации о новых обновлений
        /// </summary>
        public bool GetUpdateInfo(out DDS.DdsService.DDSUpdateInfo updateInfo, DDS.DdsService.UserInfo userInfo) {
            return base.Channel.GetUpdateInfo(out updateInfo, userInfo);
        }

        /// <summary>
        /// Получение информации о новых обновлений
        /// </summary>
        public bool GetUpdatesInfo(out DDSUpdatesInfo updateInfo, UserInfo userInfo) {
            return base.Channel.GetUpdatesInfo(out updateInfo, userInfo);
        }

        public bool SetTrackingInformation(DDS.DdsService.UserInfo userInfo, string trackingInfoName, string trackingInfoData, int trakingVersion) {
            return base.Channel.SetTrackingInformation(userInfo, trackingInfoName, trackingInfoData, trakingVersion);
        }
    }
}
