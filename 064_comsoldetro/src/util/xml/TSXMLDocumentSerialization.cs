/*
 * Builds, parses and writes W3C DOM documents through JAXP. Documents come from a classpath
 * resource, an InputStream, or a Reader under the settings of a TSTopLevelXMLReader. When that
 * reader asks for validation and the parser is Xerces, parsing runs through a Xerces DOMParser
 * that is created and driven by reflection, so that schema validation and an error handler can be
 * set. Output goes through an identity Transformer to the writer held by a TSTopLevelXMLWriter.
 * Parser and transformer failures are mostly wrapped in TSRuntimeException with the cause
 * attached.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using ikvm.extensions;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using javax.xml.parsers;
using javax.xml.transform;
using javax.xml.transform.dom;
using javax.xml.transform.stream;
using org.w3c.dom;
using org.xml.sax;

namespace com.soldetro.util.xml
{
	[SourceFile(null)]
	public class TSXMLDocumentSerialization:object
	{
		/// <summary>
		/// Created lazily by GetCallerId and shared by every reflective call in this class.
		/// </summary>
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		public static Document createDocument(string resourceName, bool ignoringComments, bool ignoringWhitespace)
		{
			// A leading '/' makes Class.getResourceAsStream resolve the name from the classpath
			// root instead of relative to the package of TSSystem; names that already start with
			// '/' pass unchanged.
			if (resourceName != null && resourceName.charAt(0) != '/')
			{
				resourceName = new StringBuilder().append('/').append(resourceName).toString();
			}
			InputStream s = ClassLiteral<TSSystem>.Value.getResourceAsStream(resourceName);
			return createDocument(s, ignoringComments, ignoringWhitespace);
		}

		[Throws(new string[] { "java.lang.ClassNotFoundException", "java.lang.InstantiationException", "java.lang.IllegalAccessException", "java.lang.NoSuchMethodException", "java.lang.reflect.InvocationTargetException", "org.xml.sax.SAXException", "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Document parse(TSTopLevelXMLReader tstlxmlr, Reader r)
		{
			return parse(tstlxmlr, r, false);
		}

		[Throws(new string[] { "java.lang.ClassNotFoundException", "java.lang.InstantiationException", "java.lang.IllegalAccessException", "java.lang.NoSuchMethodException", "java.lang.reflect.InvocationTargetException", "org.xml.sax.SAXException", "java.io.IOException", "com.soldetro.util.TSRuntimeException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Document parse(TSTopLevelXMLReader tstlxmlr, Reader r, bool b)
		{
			Document result = null;
			try
			{
				// Peeks one character when the reader can be rewound: any input not starting with
				// '<' returns null without parsing, for example text that begins with a space or a
				// byte-order mark. The reset puts the '<' back so the parser sees the whole
				// document. Readers without mark support skip this check.
				if (r != null && r.markSupported())
				{
					r.mark(1);
					int firstChar = r.read();
					if (firstChar != '<')
					{
						return null;
					}
					r.reset();
				}
				DocumentBuilderFactory documentBuilderFactory = DocumentBuilderFactory.newInstance();
				// Comment and whitespace handling are fixed here rather than taken from the
				// caller, while validation follows the reader's setting.
				documentBuilderFactory.setIgnoringComments(true);
				documentBuilderFactory.setIgnoringElementContentWhitespace(true);
				documentBuilderFactory.setNamespaceAware(true);
				documentBuilderFactory.setValidating(tstlxmlr.isValidating());
				DisableExternalEntities(documentBuilderFactory);
				DocumentBuilder documentBuilder = documentBuilderFactory.newDocumentBuilder();
				InputSource input = new InputSource(r);
				// The package-name test picks the Xerces path only when the JAXP builder itself
				// comes from a package containing "xerces"; otherwise, even when validating, the
				// plain builder parses without schema-location or error-handler setup.
				if (tstlxmlr.isValidating() && documentBuilder.getClass().getPackage().getName().indexOf("xerces") != -1)
				{
					// Every call on the parser goes through reflection, so failures inside those
					// calls arrive as InvocationTargetException and are handled below.
					Class parserClass = Class.forName("org.apache.xerces.parsers.DOMParser", GetCallerId());
					object parser = parserClass.newInstance(GetCallerId());
					Method method = parserClass.getMethod("setFeature", new Class[2] { ClassLiteral<java.lang.String>.Value, Boolean.TYPE }, GetCallerId());
					method.invoke(parser, new object[2] { "http://xml.org/sax/features/external-general-entities", Boolean.FALSE }, GetCallerId());
					method.invoke(parser, new object[2] { "http://xml.org/sax/features/external-parameter-entities", Boolean.FALSE }, GetCallerId());
					method.invoke(parser, new object[2] { "http://xml.org/sax/features/validation", Boolean.TRUE }, GetCallerId());
					method.invoke(parser, new object[2] { "http://apache.org/xml/features/validation/schema", Boolean.TRUE }, GetCallerId());
					if (tstlxmlr.isValidatingFully())
					{
						method.invoke(parser, new object[2] { "http://apache.org/xml/features/validation/schema-full-checking", Boolean.TRUE }, GetCallerId());
					}
					// A schema location is set only when the reader supplies one, and it is
					// applied as the no-namespace schema location.
					if (tstlxmlr.getSchemaLocation() != null)
					{
						Class[] parameterTypes = new Class[2] { ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Object>.Value };
						method = parserClass.getMethod("setProperty", parameterTypes, GetCallerId());
						method.invoke(parser, new object[2]
						{
							"http://apache.org/xml/properties/schema/external-noNamespaceSchemaLocation",
							tstlxmlr.getSchemaLocation()
						}, GetCallerId());
					}
					Class[] parameterTypes2 = new Class[1] { ClassLiteral<ErrorHandler>.Value };
					method = parserClass.getMethod("setErrorHandler", parameterTypes2, GetCallerId());
					// The reader itself is registered as the error handler, so it receives the
					// warnings and errors the parser reports.
					method.invoke(parser, new object[1] { tstlxmlr }, GetCallerId());
					Class[] parameterTypes3 = new Class[1] { ClassLiteral<InputSource>.Value };
					method = parserClass.getMethod("parse", parameterTypes3, GetCallerId());
					method.invoke(parser, new object[1] { input }, GetCallerId());
					method = parserClass.getMethod("getDocument", (Class[])null, GetCallerId());
					result = (Document)method.invoke(parser, (object[])null, GetCallerId());
				}
				else
				{
					result = documentBuilder.parse(input);
				}
			}
			catch (ParserConfigurationException)
			{
				result = null;
			}
			catch (InvocationTargetException invocationException)
			{
				System.Exception targetException = invocationException.getTargetException();
				// Validation failures raised as SAXException inside the reflective parse become
				// TSRuntimeException carrying the original; any other wrapped failure rethrows the
				// InvocationTargetException unchanged.
				if (tstlxmlr.isValidating() && targetException is SAXException)
				{
					TSRuntimeException ex = new TSRuntimeException(targetException.getMessage());
					ex.setOriginalException((java.lang.Exception)targetException);
					throw ex;
				}
				throw;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Document newDocument()
		{
			try
			{
				DocumentBuilderFactory documentBuilderFactory = DocumentBuilderFactory.newInstance();
				DocumentBuilder documentBuilder = documentBuilderFactory.newDocumentBuilder();
				return documentBuilder.newDocument();
			}
			catch (ParserConfigurationException e)
			{
				TSRuntimeException ex = new TSRuntimeException(e.getMessage());
				ex.setOriginalException(e);
				throw ex;
			}
			catch (FactoryConfigurationError)
			{
			}
			// Reached only after a FactoryConfigurationError, which is swallowed so that a missing
			// factory ends in this TSRuntimeException.
			throw new TSRuntimeException("Could not locate a factory class");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeDocument(TSTopLevelXMLWriter tstlxmlw, Document d, Element e)
		{
			try
			{
				TransformerFactory transformerFactory = TransformerFactory.newInstance();
				try
				{
					// Some TransformerFactory implementations reject unknown attributes, so a
					// failure here only loses the indent width.
					transformerFactory.setAttribute("indent-number", new Integer(2));
				}
				catch (java.lang.Exception)
				{
				}
				Transformer transformer = transformerFactory.newTransformer();
				if (tstlxmlw.getEncoding() != null)
				{
					transformer.setOutputProperty("encoding", tstlxmlw.getEncoding());
				}
				if (tstlxmlw.isIndenting())
				{
					transformer.setOutputProperty("indent", "yes");
					try
					{
						// Same fallback for the Apache-specific indent-amount output property;
						// indenting stays on even if this property is refused.
						transformer.setOutputProperty("{http://xml.apache.org/xslt}indent-amount", "2");
					}
					catch (java.lang.Exception)
					{
					}
				}
				DOMSource source = new DOMSource(e);
				StreamResult result = new StreamResult(tstlxmlw.writer);
				transformer.transform(source, result);
				try
				{
					// The writer is closed here after the transform, and errors from closing it
					// are ignored.
					tstlxmlw.writer.close();
				}
				catch (IOException)
				{
				}
			}
			catch (TransformerException e2)
			{
				TransformerException ex = e2;
				TSRuntimeException ex2 = new TSRuntimeException(ex.getMessage());
				ex2.setOriginalException(ex);
				throw ex2;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeSchema(string str, Element e)
		{
			// A null location writes nothing; otherwise the xsi namespace is declared first so
			// that the following xsi:noNamespaceSchemaLocation attribute has a bound prefix.
			if (str != null)
			{
				TSXMLUtilities.writeStringAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance", e);
				TSXMLUtilities.writeStringAttribute("xsi:noNamespaceSchemaLocation", str, e);
			}
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Document createDocument(InputStream @is, bool ignoringComments, bool ignoringWhitespace)
		{
			try
			{
				DocumentBuilderFactory documentBuilderFactory = DocumentBuilderFactory.newInstance();
				documentBuilderFactory.setIgnoringComments(ignoringComments);
				documentBuilderFactory.setIgnoringElementContentWhitespace(ignoringWhitespace);
				DisableExternalEntities(documentBuilderFactory);
				DocumentBuilder documentBuilder = documentBuilderFactory.newDocumentBuilder();
				// Parse and I/O errors propagate to the caller unwrapped; only a missing factory
				// is turned into a TSRuntimeException below.
				return documentBuilder.parse(new BufferedInputStream(@is));
			}
			catch (FactoryConfigurationError)
			{
			}
			throw new TSRuntimeException("Could not locate a factory class");
		}

		private static void DisableExternalEntities(DocumentBuilderFactory documentBuilderFactory)
		{
			try
			{
				// Stops the parser from fetching external general and parameter entities; a
				// factory that rejects a feature ends the method quietly, and parsing continues
				// with its defaults.
				documentBuilderFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
				documentBuilderFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
			}
			catch (ParserConfigurationException)
			{
			}
		}

		private static CallerID GetCallerId()
		{
			// Created on first use and then reused; DefaultCallerId adds nothing to CallerID and
			// serves only as the instance passed to IKVM's reflection overloads.
			if (callerId == null)
			{
				callerId = new DefaultCallerId();
			}
			return callerId;
		}

		private sealed class DefaultCallerId : CallerID
		{
			internal DefaultCallerId()
			{
			}
		}
	}
}
