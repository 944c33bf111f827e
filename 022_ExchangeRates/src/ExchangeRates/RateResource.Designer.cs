namespace ExchangeRates
{
	/// <summary>
	///   Provides strongly typed access to localized resources for the Rate module.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	class RateResource
	{

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal RateResource()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ExchangeRates.RateResource", typeof(RateResource).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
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
		internal static string COLUMN_NAME_CURRNECY
		{
			get
			{
				return ResourceManager.GetString("COLUMN_NAME_CURRNECY", resourceCulture);
			}
		}

		internal static string COLUMN_NAME_RATE
		{
			get
			{
				return ResourceManager.GetString("COLUMN_NAME_RATE", resourceCulture);
			}
		}
		internal static string CONVERTER_BASE_RATE
		{
			get
			{
				return ResourceManager.GetString("CONVERTER_BASE_RATE", resourceCulture);
			}
		}
		internal static string CONVERTER_XML_ATTRIBUTE_CURRENCY
		{
			get
			{
				return ResourceManager.GetString("CONVERTER_XML_ATTRIBUTE_CURRENCY", resourceCulture);
			}
		}
		internal static string CONVERTER_XML_ATTRIBUTE_RATE
		{
			get
			{
				return ResourceManager.GetString("CONVERTER_XML_ATTRIBUTE_RATE", resourceCulture);
			}
		}
		internal static string CONVERTER_XML_ATTRIBUTE_TIME
		{
			get
			{
				return ResourceManager.GetString("CONVERTER_XML_ATTRIBUTE_TIME", resourceCulture);
			}
		}
		internal static string INFO_BUTTON_CLICK_MESSAGE
		{
			get
			{
				return ResourceManager.GetString("INFO_BUTTON_CLICK_MESSAGE", resourceCulture);
			}
		}
		internal static string INFO_MESSAGEBOX_MESSAGE
		{
			get
			{
				return ResourceManager.GetString("INFO_MESSAGEBOX_MESSAGE", resourceCulture);
			}
		}
		internal static string INFO_SELECTION_MADE_MESSAGE
		{
			get
			{
				return ResourceManager.GetString("INFO_SELECTION_MADE_MESSAGE", resourceCulture);
			}
		}
		internal static string INFO_USER_ANSWER_MESSAGE
		{
			get
			{
				return ResourceManager.GetString("INFO_USER_ANSWER_MESSAGE", resourceCulture);
			}
		}
		internal static string INFO_VALUE_SELECTED_MESSAGE
		{
			get
			{
				return ResourceManager.GetString("INFO_VALUE_SELECTED_MESSAGE", resourceCulture);
			}
		}
		internal static string INFOLOG_RATE_SOURCE_DEFAULT
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATE_SOURCE_DEFAULT", resourceCulture);
			}
		}
		internal static string INFOLOG_RATE_SOURCE_DISABLED
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATE_SOURCE_DISABLED", resourceCulture);
			}
		}
		internal static string INFOLOG_RATE_SOURCE_ENABLED
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATE_SOURCE_ENABLED", resourceCulture);
			}
		}
		internal static string INFOLOG_RATES_ATTRIBUTE_AUTOMATIC
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATES_ATTRIBUTE_AUTOMATIC", resourceCulture);
			}
		}
		internal static string INFOLOG_RATES_ATTRIBUTE_CONTENT
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATES_ATTRIBUTE_CONTENT", resourceCulture);
			}
		}
		internal static string INFOLOG_RATES_ATTRIBUTE_FORCED
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATES_ATTRIBUTE_FORCED", resourceCulture);
			}
		}
		internal static string INFOLOG_RATES_ATTRIBUTE_MANUAL
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATES_ATTRIBUTE_MANUAL", resourceCulture);
			}
		}
		internal static string INFOLOG_RATES_NODE
		{
			get
			{
				return ResourceManager.GetString("INFOLOG_RATES_NODE", resourceCulture);
			}
		}
		internal static string LABEL_EXCHANGE_RATE_SET_ON
		{
			get
			{
				return ResourceManager.GetString("LABEL_EXCHANGE_RATE_SET_ON", resourceCulture);
			}
		}
		internal static string LABEL_LAST_CURRENCY_UPDATE
		{
			get
			{
				return ResourceManager.GetString("LABEL_LAST_CURRENCY_UPDATE", resourceCulture);
			}
		}
		internal static string LABEL_SELECTED_CURRENCY
		{
			get
			{
				return ResourceManager.GetString("LABEL_SELECTED_CURRENCY", resourceCulture);
			}
		}
		internal static string MESSAGE_CAPTION
		{
			get
			{
				return ResourceManager.GetString("MESSAGE_CAPTION", resourceCulture);
			}
		}
		internal static string MESSAGE_INVALID_RATE_VALUE
		{
			get
			{
				return ResourceManager.GetString("MESSAGE_INVALID_RATE_VALUE", resourceCulture);
			}
		}
		internal static string MESSAGE_ON_SAVE_INVALID_RATE_VALUE
		{
			get
			{
				return ResourceManager.GetString("MESSAGE_ON_SAVE_INVALID_RATE_VALUE", resourceCulture);
			}
		}
		internal static string MESSAGE_SAVE_CUSTOM_RATES
		{
			get
			{
				return ResourceManager.GetString("MESSAGE_SAVE_CUSTOM_RATES", resourceCulture);
			}
		}
		internal static string PATH_AUTOMATIC_RATE_XML
		{
			get
			{
				return ResourceManager.GetString("PATH_AUTOMATIC_RATE_XML", resourceCulture);
			}
		}
		internal static string PATH_CONTENT_RATE_XML
		{
			get
			{
				return ResourceManager.GetString("PATH_CONTENT_RATE_XML", resourceCulture);
			}
		}
		internal static string PATH_FORCED_RATE_XML
		{
			get
			{
				return ResourceManager.GetString("PATH_FORCED_RATE_XML", resourceCulture);
			}
		}
		internal static string PATH_MANUAL_RATE_XML
		{
			get
			{
				return ResourceManager.GetString("PATH_MANUAL_RATE_XML", resourceCulture);
			}
		}
		internal static string RATE_SOURCE_AUTOMATIC
		{
			get
			{
				return ResourceManager.GetString("RATE_SOURCE_AUTOMATIC", resourceCulture);
			}
		}
		internal static string RATE_SOURCE_CONTENT
		{
			get
			{
				return ResourceManager.GetString("RATE_SOURCE_CONTENT", resourceCulture);
			}
		}
		internal static string RATE_SOURCE_FORCED
		{
			get
			{
				return ResourceManager.GetString("RATE_SOURCE_FORCED", resourceCulture);
			}
		}
		internal static string RATE_SOURCE_MANUAL
		{
			get
			{
				return ResourceManager.GetString("RATE_SOURCE_MANUAL", resourceCulture);
			}
		}
	}
}
