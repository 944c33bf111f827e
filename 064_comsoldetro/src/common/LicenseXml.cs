/*
 * Creates, parses and serializes the DOM documents that carry license data. LicenseWriter.WriteXml
 * takes a blank document from CreateDocument, fills it, then passes its root to WriteDocument.
 * WriteDocument transforms that root onto the writer's output with the writer's encoding and
 * indent setting, then closes the writer. ParseDocument reads a reader into a document. When the
 * loader is lenient and the builder is Xerces-based, it goes through a Xerces DOMParser that is
 * created by reflection. WriteLicense runs the writing path for one license onto a stream.
 */
using System;
using System.Runtime.CompilerServices;
using org.w3c.dom;
using javax.xml.parsers;
using javax.xml.transform;
using javax.xml.transform.dom;
using javax.xml.transform.stream;
using org.xml.sax;
namespace com.soldetro.common{
	/// <summary>
	/// Helpers that create, parse and write the XML documents of licenses.
	/// </summary>
	public class LicenseXml : Object
	{
		/// <summary>
		/// Created on first use by GetCallerId. It is passed to every reflective lookup,
		/// instantiation and invoke in ParseDocument.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private static ikvm.@internal.CallerID callerId;

		/// <summary>
		/// Returns a document holding the contents of the reader, or null if no
		/// parser could be configured.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.lang.ClassNotFoundException", "java.lang.InstantiationException", "java.lang.IllegalAccessException", "java.lang.NoSuchMethodException", "java.lang.reflect.InvocationTargetException", "org.xml.sax.SAXException", "java.io.IOException" })]
		public static Document ParseDocument(LicenseLoader th, java.io.Reader reader, bool flag)
		{
			// Stays null when a ParserConfigurationException is caught, so callers must expect a
			// null result.
			Document document = null;
			try
			{
				DocumentBuilderFactory documentbuilderfactory = DocumentBuilderFactory.newInstance();
				// Comments and ignorable whitespace are dropped, namespaces are honoured, and
				// builder validation follows th.IsLenient().
				documentbuilderfactory.setIgnoringComments(true);
				documentbuilderfactory.setIgnoringElementContentWhitespace(true);
				documentbuilderfactory.setNamespaceAware(true);
				documentbuilderfactory.setValidating(th.IsLenient());
				// Turns off external general and parameter entities. If the first setFeature
				// throws, the second is skipped and parsing still goes on.
				try
				{
					documentbuilderfactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
					documentbuilderfactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
				}
				catch (ParserConfigurationException)
				{
				}
				DocumentBuilder documentbuilder = documentbuilderfactory.newDocumentBuilder();
				InputSource inputsource = new InputSource(reader);

				if (th.IsLenient())
				{
					// The builder's package name is checked for the substring "xerces". Any other
					// builder, or a loader that is not lenient, parses with the plain
					// DocumentBuilder.
					if (ikvm.runtime.Util.getClassFromObject(documentbuilder).getPackage().getName().IndexOf("xerces", StringComparison.Ordinal) != -1)
					{
						// The DOMParser is loaded, created and driven only through reflection.
						// Failures in lookup or invocation propagate as the exceptions declared in
						// the Throws attribute.
						java.lang.Class class1 = java.lang.Class.forName("org.apache.xerces.parsers.DOMParser", GetCallerId());
						object o = class1.newInstance(GetCallerId());
						java.lang.reflect.Method method = class1.getMethod("setFeature", new java.lang.Class[]
                        {
							ikvm.@internal.ClassLiteral<string>.Value,
							java.lang.Boolean.TYPE
						}, GetCallerId());
						method.invoke(o, new object[]
                        {
							"http://xml.org/sax/features/external-general-entities", 
							java.lang.Boolean.FALSE
						}, GetCallerId());
						method.invoke(o, new object[]
                        {
							"http://xml.org/sax/features/external-parameter-entities", 
							java.lang.Boolean.FALSE
						}, GetCallerId());
						// Turns on both DTD and XML Schema validation. Full schema checking is
						// added only when th.ShouldValidate() is true.
						method.invoke(o, new object[]
                        {
							"http://xml.org/sax/features/validation", 
							java.lang.Boolean.TRUE
						}, GetCallerId());
						method.invoke(o, new object[]
                        {
							"http://apache.org/xml/features/validation/schema", 
							java.lang.Boolean.TRUE
						}, GetCallerId());
						if (th.ShouldValidate())
						{
							method.invoke(o, new object[]
                            {
								"http://apache.org/xml/features/validation/schema-full-checking", 
								java.lang.Boolean.TRUE
							}, GetCallerId());
						}
						// A non-null source name becomes the no-namespace schema location that the
						// parser validates against.
						if (th.GetSourceName() != null)
						{
							java.lang.reflect.Method method1 = class1.getMethod("setProperty", new java.lang.Class[]
                            {
								ikvm.@internal.ClassLiteral<string>.Value,
								ikvm.@internal.ClassLiteral<object>.Value
							}, GetCallerId());
							method1.invoke(o, new object[]
                            {
								"http://apache.org/xml/properties/schema/external-noNamespaceSchemaLocation", 
								th.GetSourceName()
							}, GetCallerId());
						}
						// The loader itself is registered as the ErrorHandler, so it receives the
						// parser's warnings and errors.
						java.lang.reflect.Method method2 = class1.getMethod("setErrorHandler", new java.lang.Class[]
                        {
							ikvm.@internal.ClassLiteral<ErrorHandler>.Value
						}, GetCallerId());
						method2.invoke(o, new object[]
                        {
							th
						}, GetCallerId());
						java.lang.reflect.Method method3 = class1.getMethod("parse", new java.lang.Class[]
                        {
							ikvm.@internal.ClassLiteral<InputSource>.Value
						}, GetCallerId());
						method3.invoke(o, new object[]
                        {
							inputsource
						}, GetCallerId());
						// getDocument returns the tree built by the parse call just before it.
						java.lang.reflect.Method method4 = class1.getMethod("getDocument", null, GetCallerId());
						document = (Document) method4.invoke(o, null, GetCallerId());
					}
					else
					{
						document = documentbuilder.parse(inputsource);
					}
				}
				else
				{
					document = documentbuilder.parse(inputsource);
				}
			}
			catch (ParserConfigurationException)
			{
			}
			return document;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseXml()
		{
		}

		/// <summary>
		/// Returns an empty document.
		/// <return> an empty DOM Document.
		/// </return>
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Document CreateDocument()
		{
			 // Uses the default factory with no features set, so the result is an empty,
			 // namespace-unaware document.
			 try
			{
				DocumentBuilderFactory documentbuilderfactory = DocumentBuilderFactory.newInstance();
				DocumentBuilder documentbuilder = documentbuilderfactory.newDocumentBuilder();
				Document document = documentbuilder.newDocument();
				return document;
			}
			catch (ParserConfigurationException parserconfigurationexception)
			{
				// The configuration failure is rethrown as an unchecked license exception that
				// keeps the original message.
				com.soldetro.licensing.TSLicenseRuntimeException tslicenseruntimeexception = new com.soldetro.licensing.TSLicenseRuntimeException(parserconfigurationexception.getMessage());
				throw tslicenseruntimeexception;
			}
			catch (FactoryConfigurationError)
			{
			}
			// Reached only after a FactoryConfigurationError, so the method never returns null.
			throw new com.soldetro.licensing.TSLicenseRuntimeException("Could not locate a factory class");
		}

		/// <summary>
		/// Returns a document holding the contents of the reader.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.lang.ClassNotFoundException", "java.lang.InstantiationException", "java.lang.IllegalAccessException", "java.lang.NoSuchMethodException", "java.lang.reflect.InvocationTargetException", "org.xml.sax.SAXException", "java.io.IOException" })]
		public static Document ParseDocument(LicenseLoader th, java.io.Reader reader)
		{
			// Delegates with the flag set to false.
			return ParseDocument(th, reader, false);
		}

		/// <summary>
		/// Sets the schema location attributes on the element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddSchemaLocation(string str, Element el)
		{
			// A null location leaves the element unchanged. Otherwise the xsi prefix is declared
			// and the location is set as a no-namespace schema location.
			if (str != null)
			{
				XmlHelper.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance", el);
				XmlHelper.SetAttribute("xsi:noNamespaceSchemaLocation", str, el);
			}
		}

		/// <summary>
		/// Writes the element to the writer of the given license writer and closes
		/// that writer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteDocument(LicenseWriter th, Document document, Element el)
		{
			TransformerFactory transformerfactory;
			 try
			{
				transformerfactory = TransformerFactory.newInstance();
				try
				{
					// Not every TransformerFactory accepts this attribute, so any exception from
					// setting it is ignored.
					transformerfactory.setAttribute("indent-number", (object) new java.lang.Integer(4));
				}
				catch (global::System.Exception)
				{
				}
			}
			catch (TransformerException transformerexception)
			{
				com.soldetro.licensing.TSLicenseRuntimeException tslicenseruntimeexception = new com.soldetro.licensing.TSLicenseRuntimeException(transformerexception.getMessage());
				throw tslicenseruntimeexception;
			}
			 try
			{
				Transformer transformer = transformerfactory.newTransformer();
				// Takes the writer's Encoding, for example UTF-8 set by the constructor, or an
				// OutputStreamWriter's own encoding after SetWriter.
				transformer.setOutputProperty("encoding", th.GetEncoding());

				// IsIndented also consults parent writers. The Apache indent-amount of 4 matches
				// the indent-number above, and it is ignored where the property is unsupported.
				if (th.IsIndented())
				{
					transformer.setOutputProperty("indent", "yes");

					try
					{
						transformer.setOutputProperty("{http://xml.apache.org/xslt}indent-amount", "4");
					}
					catch (global::System.Exception)
					{
					}
				}
				// Only the given element and its subtree are serialized, not the Document node.
				DOMSource domsource = new DOMSource(el);
				StreamResult streamresult = new StreamResult(th.GetWriter());

				transformer.transform(domsource, streamresult);

				// The writer is closed only after a successful transform, and a failing close is
				// ignored. A TransformerException skips the close and leaves the writer open.
				try
				{
					th.Writer.close();
				}
				catch (java.io.IOException)
				{
				}
			}
			catch (TransformerException transformerexception)
			{
				com.soldetro.licensing.TSLicenseRuntimeException tslicenseruntimeexception = new com.soldetro.licensing.TSLicenseRuntimeException(transformerexception.getMessage());
				throw tslicenseruntimeexception;
			}
		}

		/// <summary>
		/// Writes a license onto a stream.
		/// 
		/// </summary>
		/// <param name="tsl"> </param>
		/// <param name="os"> </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteLicense(com.soldetro.licensing.TSLicense tsl, java.io.OutputStream os)
		{
			// OutputStreamWriter without a charset argument encodes with the platform default
			// charset.
			LicenseXmlWriter licensexmlwriter = new LicenseXmlWriter(new java.io.OutputStreamWriter(os));
			licensexmlwriter.SetLicense(tsl);
			licensexmlwriter.WriteXml();
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        private static ikvm.@internal.CallerID GetCallerId()
        {
            // Created once and then reused by every later call.
            if (callerId == null)
            {
                callerId = new LicenseXml.CallerIdSource();
            }
            return callerId;
        }
        /// <summary>
        /// An empty subclass that supplies a CallerID instance tied to LicenseXml.
        /// </summary>
        private sealed class CallerIdSource : ikvm.@internal.CallerID
        {
            internal CallerIdSource() { }
        }
	}
}
