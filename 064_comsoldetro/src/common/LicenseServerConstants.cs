/*
 * Public keys for license-server instance, version, product and update settings, plus internal
 * identifiers used for XML output and schema validation. As C# consts, their values are inlined
 * into callers at compile time.
 */
namespace com.soldetro.common
{
	public class LicenseServerConstants : java.lang.Object
	{
		public const string Tsi = "TSI";

		/// <summary>
		/// A transformer output property in braced namespace-plus-local-name form that sets how
		/// many spaces each indentation level uses when XML is written.
		/// </summary>
		internal const string IndentAmount = "{http://xml.apache.org/xslt}indent-amount";

		/// <summary>
		/// The xsi prefix in this attribute only resolves when the xmlns:xsi declaration below
		/// binds it to the XML Schema instance namespace.
		/// </summary>
		internal const string NoNamespaceSchemaLocationAttribute = "xsi:noNamespaceSchemaLocation";

		internal const string ExternalNoNamespaceSchemaLocation = "http://apache.org/xml/properties/schema/external-noNamespaceSchemaLocation";

		internal const string XmlnsXsiAttribute = "xmlns:xsi";

		internal const string XmlSchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";

		/// <summary>
		/// Parser feature flags: SAX validation turns validation on, schema validation selects XML
		/// Schema checking, and full checking adds the costlier grammar checks.
		/// </summary>
		internal const string SaxValidationFeature = "http://xml.org/sax/features/validation";

		internal const string SchemaValidationFeature = "http://apache.org/xml/features/validation/schema";

		internal const string SchemaFullCheckingFeature = "http://apache.org/xml/features/validation/schema-full-checking";

		public const string Instances = "instances";

		public const string Version = "version";

		public const string Product = "product";

		public const string Edition = "edition";

		public const string Type = "type";

		public const string Signature = "signature";

		public const string SupportedVersion = "8.0";

		public const string LicenseServerName = "License Server";

		public const string JspSource = "JSP";

		public const string NextUpdate = "nextUpdate";

		public const string AutoRegistrationAllowed = "autoRegistrationAllowed";

		public const string UpdatePeriod = "updatePeriod";

		public const string LicenseServerInstanceId = "licenseServerInstanceID";

		public const string MinimumServerVersion = "minimumServerVersion";

		public const string Invalidated = "invalidated";

		public const string Created = "created";

		public const string PerishPeriod = "perishPeriod";

		public const string OfflineGracePeriod = "offlineGracePeriod";

		public LicenseServerConstants()
			: base()
		{
		}
	}
}
