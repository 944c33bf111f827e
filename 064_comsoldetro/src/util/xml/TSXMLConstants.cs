using System;
using com.soldetro.common;
using com.soldetro.util.evaluator;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.util.xml
{
	public class TSXMLConstants : object
	{
		/// <summary>
		/// The root tag item name.
		/// </summary>
		public const string ROOT_TAG_NAME = "TSX";

		/// <summary>
		/// (@value) Output property for the indent amount.
		/// </summary>
		internal const string INDENT_AMOUNT_ATTRIBUTE = "{http://xml.apache.org/xslt}indent-amount";

		/// <summary>
		/// (@value) Attribute holding the location of the schema file.
		/// </summary>
		internal const string NO_NAMESPACE_SCHEMA_LOCATION_ATTRIBUTE = "xsi:noNamespaceSchemaLocation";
		/// <summary>
		/// Parser property used to name the schema file for documents that have no namespace.
		/// </summary>
		internal const string EXTERNAL_NO_NAMESPACE_SCHEMA_LOCATION_PROPERTY = "http://apache.org/xml/properties/schema/external-noNamespaceSchemaLocation";
		/// <summary>
		/// (@value) XML schema instances
		/// </summary>
		internal const string XMLNS_XSI_ATTRIBUTE = "xmlns:xsi";
		/// <summary>
		/// Standard XML Schema instance namespace, to be bound to the xsi prefix.
		/// </summary>
		internal const string XSI_NAMESPACE_URI = "http://www.w3.org/2001/XMLSchema-instance";

		/// <summary>
		/// (@value) Turn on validation
		/// </summary>
		internal const string SAX_VALIDATION_FEATURE = "http://xml.org/sax/features/validation";
		/// <summary>
		/// (@value) Turn on schema validation
		/// </summary>
		internal const string SCHEMA_VALIDATION_FEATURE = "http://apache.org/xml/features/validation/schema";
		/// <summary>
		/// (@value) Turn on full schema constraint
		/// </summary>
		internal const string SCHEMA_FULL_CHECKING_FEATURE = "http://apache.org/xml/features/validation/schema-full-checking";

		/// <summary>
		/// Names of elements and attributes used in the toolkit's own XML format.
		/// </summary>
		public const string INSTANCES = "instances";
		public const string VERSION_ATTRIBUTE = "version";
		public const string PRODUCT_ATTRIBUTE = "product";
		public const string EDITION_ATTRIBUTE = "edition";
		public const string TYPE_ATTRIBUTE = "type";
	} // TSXMLConstants
} // com.soldetro.util.xml
