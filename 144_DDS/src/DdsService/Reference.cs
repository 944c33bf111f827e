namespace DDS.DdsService {
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.ComponentModel;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public class UserInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DDS.DdsService.AppType ApplicationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BetaGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version ContentDbVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version ContentFilesVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DDS.DdsService.DbType DatabaseTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DesignXpertLastLaunchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version DesignXpertVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version InstalledContentDbVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version InstalledContentFilesVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version InstalledDesignXpertVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MachineIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DDS.DdsService.MachineInfo MachineInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RuntimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version UpdaterVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DDS.DdsService.UserMode UserModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UsernameField;
        
        public override string ToString()
        {
            string result = "";
            try
            {
                PropertyInfo[] props = typeof (UserInfo).GetProperties();
                foreach (var prop in props)
                {
                    if (prop.Name.Equals("ExtensionData", StringComparison.CurrentCultureIgnoreCase)) continue;

                    object value = prop.Name.Equals("Password", StringComparison.CurrentCultureIgnoreCase) 
                                    ? "******" 
                                    : prop.GetValue(this, null);

                    result += string.Format(" <{0} = {1}> ", prop.Name, value);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get generate string for UserInfo. <Message = {0}>", ex.Message);
            }

            return result;
        }
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DDS.DdsService.AppType ApplicationType {
            get {
                return this.ApplicationTypeField;
            }
            set {
                if ((this.ApplicationTypeField.Equals(value) != true)) {
                    this.ApplicationTypeField = value;
                    this.RaisePropertyChanged("ApplicationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BetaGuid {
            get {
                return this.BetaGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.BetaGuidField, value) != true)) {
                    this.BetaGuidField = value;
                    this.RaisePropertyChanged("BetaGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version ContentDbVersion {
            get {
                return this.ContentDbVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentDbVersionField, value) != true)) {
                    this.ContentDbVersionField = value;
                    this.RaisePropertyChanged("ContentDbVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version ContentFilesVersion {
            get {
                return this.ContentFilesVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentFilesVersionField, value) != true)) {
                    this.ContentFilesVersionField = value;
                    this.RaisePropertyChanged("ContentFilesVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DesignXpertLastLaunch {
            get {
                return this.DesignXpertLastLaunchField;
            }
            set {
                if ((this.DesignXpertLastLaunchField.Equals(value) != true)) {
                    this.DesignXpertLastLaunchField = value;
                    this.RaisePropertyChanged("DesignXpertLastLaunch");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version DesignXpertVersion {
            get {
                return this.DesignXpertVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.DesignXpertVersionField, value) != true)) {
                    this.DesignXpertVersionField = value;
                    this.RaisePropertyChanged("DesignXpertVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version InstalledContentDbVersion {
            get {
                return this.InstalledContentDbVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.InstalledContentDbVersionField, value) != true)) {
                    this.InstalledContentDbVersionField = value;
                    this.RaisePropertyChanged("InstalledContentDbVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version InstalledContentFilesVersion {
            get {
                return this.InstalledContentFilesVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.InstalledContentFilesVersionField, value) != true)) {
                    this.InstalledContentFilesVersionField = value;
                    this.RaisePropertyChanged("InstalledContentFilesVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version InstalledDesignXpertVersion {
            get {
                return this.InstalledDesignXpertVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.InstalledDesignXpertVersionField, value) != true)) {
                    this.InstalledDesignXpertVersionField = value;
                    this.RaisePropertyChanged("InstalledDesignXpertVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MachineId {
            get {
                return this.MachineIdField;
            }
            set {
                if ((object.ReferenceEquals(this.MachineIdField, value) != true)) {
                    this.MachineIdField = value;
                    this.RaisePropertyChanged("MachineId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DDS.DdsService.MachineInfo MachineInformation {
            get {
                return this.MachineInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.MachineInformationField, value) != true)) {
                    this.MachineInformationField = value;
                    this.RaisePropertyChanged("MachineInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Runtime {
            get {
                return this.RuntimeField;
            }
            set {
                if ((object.ReferenceEquals(this.RuntimeField, value) != true)) {
                    this.RuntimeField = value;
                    this.RaisePropertyChanged("Runtime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialNumber {
            get {
                return this.SerialNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialNumberField, value) != true)) {
                    this.SerialNumberField = value;
                    this.RaisePropertyChanged("SerialNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version UpdaterVersion {
            get {
                return this.UpdaterVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdaterVersionField, value) != true)) {
                    this.UpdaterVersionField = value;
                    this.RaisePropertyChanged("UpdaterVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DDS.DdsService.UserMode UserMode {
            get {
                return this.UserModeField;
            }
            set {
                if ((this.UserModeField.Equals(value) != true)) {
                    this.UserModeField = value;
                    this.RaisePropertyChanged("UserMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.UsernameField, value) != true)) {
                    this.UsernameField = value;
                    this.RaisePropertyChanged("Username");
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

        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MachineInfo", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public class MachineInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MachineIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OSIs64BitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OSNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Version OSVersionField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MachineId {
            get {
                return this.MachineIdField;
            }
            set {
                if ((object.ReferenceEquals(this.MachineIdField, value) != true)) {
                    this.MachineIdField = value;
                    this.RaisePropertyChanged("MachineId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OSIs64Bit {
            get {
                return this.OSIs64BitField;
            }
            set {
                if ((this.OSIs64BitField.Equals(value) != true)) {
                    this.OSIs64BitField = value;
                    this.RaisePropertyChanged("OSIs64Bit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OSName {
            get {
                return this.OSNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OSNameField, value) != true)) {
                    this.OSNameField = value;
                    this.RaisePropertyChanged("OSName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Version OSVersion {
            get {
                return this.OSVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.OSVersionField, value) != true)) {
                    this.OSVersionField = value;
                    this.RaisePropertyChanged("OSVersion");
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


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DDSUpdateInfo", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public class DDSUpdateInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ContentDatabaseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ContentFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DesignXpertSoftwareField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LicenseExpirationRemainingDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RunTimeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] UpdaterSoftwareField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DDS.DdsService.ErrorInfo ValidationErrorField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ContentDatabase {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ContentFiles {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DesignXpertSoftware {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] UpdaterSoftware {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorInfo", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public class ErrorInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DDS.DdsService.ErrorCode CodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DDS.DdsService.ErrorCode Code {
            get {
                return this.CodeField;
            }
            set {
                if ((this.CodeField.Equals(value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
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
