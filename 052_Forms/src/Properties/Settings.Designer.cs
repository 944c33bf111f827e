namespace Forms.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Not Supported")]
		public string UploadEntityState_CCO
		{
			get
			{
				return ((string)(this["UploadEntityState_CCO"]));
			}
			set
			{
				this["UploadEntityState_CCO"] = value;
			}
		}


		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Partially Supported")]
		public string UploadEntityState_PARTIAL
		{
			get
			{
				return ((string)(this["UploadEntityState_PARTIAL"]));
			}
			set
			{
				this["UploadEntityState_PARTIAL"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Supported")]
		public string UploadEntityState_CCW
		{
			get
			{
				return ((string)(this["UploadEntityState_CCW"]));
			}
			set
			{
				this["UploadEntityState_CCW"] = value;
			}
		}
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Netedit.chm")]
		public string HELP_FILE_MAIN 
		{
			get 
			{
				return ((string)(this["HELP_FILE_MAIN"]));
			}
			set 
			{
				this["HELP_FILE_MAIN"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("/Configure Your Cisco com Registration.htm")]
		public string HELP_FILE_INTERNAL 
		{
			get 
			{
				return ((string)(this["HELP_FILE_INTERNAL"]));
			}
			set 
			{
				this["HELP_FILE_INTERNAL"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Not Converted")]
		public string CCW_NotConverted {
			get {
				return ((string)(this["CCW_NotConverted"]));
			}
			set {
				this["CCW_NotConverted"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Converted")]
		public string CCW_Converted {
			get {
				return ((string)(this["CCW_Converted"]));
			}
			set {
				this["CCW_Converted"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Partially Converted")]
		public string CCW_PartiallyConverted {
			get {
				return ((string)(this["CCW_PartiallyConverted"]));
			}
			set {
				this["CCW_PartiallyConverted"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("/infoLog/ccwConversionMessage")]
		public string CCWConversionInfologNodePath {
			get {
				return ((string)(this["CCWConversionInfologNodePath"]));
			}
			set {
				this["CCWConversionInfologNodePath"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("htmlRelativePath")]
		public string CCWConversionInfologAttribute {
			get {
				return ((string)(this["CCWConversionInfologAttribute"]));
			}
			set {
				this["CCWConversionInfologAttribute"] = value;
			}
		}
	}
}
