namespace ObteTor
{
	using System.Diagnostics;
	using System.Resources;
	using System.Runtime.CompilerServices;

	[DebuggerNonUserCode]
	[CompilerGenerated]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class Resource
	{
		
		private static ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if ((resourceMan == null))
				{
					resourceMan = new ResourceManager("ObteTor.Resource", typeof(Resource).Assembly);
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string ALLOW_PARTIAL_TOOLTIP {
			get {
				return ResourceManager.GetString("ALLOW_PARTIAL_TOOLTIP", Culture);
			}
		}

		internal static string IDS_DESCRIPTION_TITLE {
			get {
				return ResourceManager.GetString("IDS_DESCRIPTION_TITLE", Culture);
			}
		}

		internal static string IDS_DIALOG_TITLE {
			get {
				return ResourceManager.GetString("IDS_DIALOG_TITLE", Culture);
			}
		}

		internal static string IDS_FILE_NOT_FOUND {
			get {
				return ResourceManager.GetString("IDS_FILE_NOT_FOUND", Culture);
			}
		}

		internal static string IDS_IMPORT_ERRORS {
			get {
				return ResourceManager.GetString("IDS_IMPORT_ERRORS", Culture);
			}
		}

		internal static string IDS_IMPORT_FAILED_MSG {
			get {
				return ResourceManager.GetString("IDS_IMPORT_FAILED_MSG", Culture);
			}
		}

		internal static string IDS_INVALID_CONFIGURATION_ERROR {
			get {
				return ResourceManager.GetString("IDS_INVALID_CONFIGURATION_ERROR", Culture);
			}
		}

		internal static string IDS_ITEM_TITLE {
			get {
				return ResourceManager.GetString("IDS_ITEM_TITLE", Culture);
			}
		}

		internal static string IDS_NAME_TITLE {
			get {
				return ResourceManager.GetString("IDS_NAME_TITLE", Culture);
			}
		}

		internal static string IDS_NOT_RECOGNIZED_EXCEL_FILE {
			get {
				return ResourceManager.GetString("IDS_NOT_RECOGNIZED_EXCEL_FILE", Culture);
			}
		}

		internal static string IDS_STATUS_TITLE {
			get {
				return ResourceManager.GetString("IDS_STATUS_TITLE", Culture);
			}
		}

		internal static string IDS_UNABLE_TO_SAVE_FILE {
			get {
				return ResourceManager.GetString("IDS_UNABLE_TO_SAVE_FILE", Culture);
			}
		}

		internal static string IDS_VENDOR_TITLE {
			get {
				return ResourceManager.GetString("IDS_VENDOR_TITLE", Culture);
			}
		}

		internal static string IGNORE_CONFIG_TOOLTIP {
			get {
				return ResourceManager.GetString("IGNORE_CONFIG_TOOLTIP", Culture);
			}
		}

		internal static string INVALID_ATTACHMENT_ERROR {
			get {
				return ResourceManager.GetString("INVALID_ATTACHMENT_ERROR", Culture);
			}
		}

		internal static string ITEM_NOT_IN_LIBRARY_ERROR {
			get {
				return ResourceManager.GetString("ITEM_NOT_IN_LIBRARY_ERROR", Culture);
			}
		}

		internal static string LOOP_ATTCHMENT_ERROR {
			get {
				return ResourceManager.GetString("LOOP_ATTCHMENT_ERROR", Culture);
			}
		}

		internal static string NON_INTEGER_QTY_ERROR {
			get {
				return ResourceManager.GetString("NON_INTEGER_QTY_ERROR", Culture);
			}
		}

		internal static string NON_POSITIVE_QTY_ERROR {
			get {
				return ResourceManager.GetString("NON_POSITIVE_QTY_ERROR", Culture);
			}
		}

		internal static string PARENT_INDEX_AMBIGUOUS_ERROR {
			get {
				return ResourceManager.GetString("PARENT_INDEX_AMBIGUOUS_ERROR", Culture);
			}
		}

		internal static string PARENT_INDEX_NOT_FOUND_ERROR {
			get {
				return ResourceManager.GetString("PARENT_INDEX_NOT_FOUND_ERROR", Culture);
			}
		}

		internal static string PARENT_NOT_IN_LIBRARY_ERROR {
			get {
				return ResourceManager.GetString("PARENT_NOT_IN_LIBRARY_ERROR", Culture);
			}
		}

		internal static string VEDNOR_NOT_FOUND_ERROR {
			get {
				return ResourceManager.GetString("VEDNOR_NOT_FOUND_ERROR", Culture);
			}
		}

		internal static string VENDOR_MISSING_ERROR {
			get {
				return ResourceManager.GetString("VENDOR_MISSING_ERROR", Culture);
			}
		}
	}
}
