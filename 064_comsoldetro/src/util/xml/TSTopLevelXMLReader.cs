/*
 * Base for readers that load one whole XML document and pass its root, or a descendant found by
 * tag name, to processDOMElement. The source is a Reader, or else a file or URL. read tries the
 * Reader first, then decodes the file or URL as UTF-8, UTF-16, gzip with UTF-8, and gzip with
 * UTF-16, stopping at the first attempt that yields a document. Objects registered by ID while
 * reading go into an object table held by the top reader, and nested readers delegate setID and
 * getObject up their parent chain. The SAX ErrorHandler callbacks throw on errors and fatal errors
 * and print warnings.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.util.xml
{
	[Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[]{"org.xml.sax.ErrorHandler"})]
	public abstract class TSTopLevelXMLReader : global::com.soldetro.util.xml.TSXMLReader, global::org.xml.sax.ErrorHandler
	{
		// Subclasses implement this to receive the target object; nothing in this class calls it.
		protected abstract internal void setObjectToRead(object obj);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"java.io.IOException"})]
		private global::java.io.InputStream getInputStream()
		{
			// The file takes precedence over the URL. With neither set this returns null; read
			// returns false before calling it then.
			global::java.io.InputStream inputStream = null;
			
			if (getFile() != null)
			{
				// Every call opens a new stream, which lets read start each decoding attempt from
				// the beginning of the source.
				inputStream = new global::java.io.FileInputStream(getFile());
			}
			else if (getURL() != null)
			{
				inputStream = getURL().openStream();
			}
			
			return inputStream;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.util.xml.TSObjectTable createObjectTable()
		{
			return new global::com.soldetro.util.xml.TSObjectTable();
		}
		
		public virtual global::java.io.File getFile()
		{
			return file;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.util.xml.TSObjectTable getObjectTable()
		{
			// The table is created lazily through the overridable createObjectTable, unless
			// setObjectTable already supplied one.
			if (objectTable == null)
				objectTable = createObjectTable();
			return objectTable;
		}
		
		public virtual global::java.io.Reader getReader()
		{
			return reader;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.util.xml.TSObjectTable getTopLevelObjectTable()
		{
			global::com.soldetro.util.xml.TSObjectTable result;
			
			// Walks up to the root reader's table. Every parent must be a TSTopLevelXMLReader, or
			// the cast throws.
			if (getParent() != null)
				result = ((global::com.soldetro.util.xml.TSTopLevelXMLReader) getParent()).getTopLevelObjectTable();
			else
				result = getObjectTable();
			
			return result;
		}
		
		public virtual global::java.net.URL getURL()
		{
			return url;
		}
		
		protected internal virtual string getVersion()
		{
			// Returning null turns off the newer-version check in read. A subclass can return its
			// own version string to enable that warning.
			return null;
		}
		
		public virtual bool isStrict()
		{
			return strict;
		}
		
		public virtual void  setFile(global::java.io.File f)
		{
			file = f;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTopLevelXMLReader()
		{
			// Every constructor clears the reader and turns full validation on; only afterwards
			// does an argument set the source.
			reader = null;
			setValidatingFully(true);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTopLevelXMLReader(global::java.io.Reader r)
		{
			reader = null;
			setValidatingFully(true);
			reader = r;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTopLevelXMLReader(global::java.io.File f)
		{
			reader = null;
			setValidatingFully(true);
			file = f;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTopLevelXMLReader(string str)
		{
			reader = null;
			setValidatingFully(true);
			// The path is wrapped without checking that it exists. A missing file shows up in read
			// as the "Invalid file name" IOException.
			file = new global::java.io.File(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSTopLevelXMLReader(global::java.net.URL url)
		{
			reader = null;
			setValidatingFully(true);
			this.url = url;
		}
		
		public virtual void  setReader(global::java.io.Reader r)
		{
			reader = r;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"java.io.FileNotFoundException"})]
		public virtual void  setFileName(string str)
		{
			if (str == null)
				setFile(null);
			else
				setFile(new global::java.io.File(str));
		}
		
		public virtual void  setURL(global::java.net.URL url)
		{
			this.url = url;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"java.io.FileNotFoundException", "com.soldetro.util.xml.TSObjectNotFoundException", "java.io.IOException", "com.soldetro.licensing.TSLicenseRuntimeException"})]
		public virtual bool read()
		{
			// read returns true only when a document was parsed and processDOMElement ran on it. A
			// reader that has a parent does nothing and returns false, because only the top reader
			// reads.
			int result = 0;
			
			if (getParent() == null)
			{
				try
				{
					global::org.w3c.dom.Document document = null;
					global::java.io.Reader reader = getReader();
					// A set Reader is tried first. If it fails to parse, the file or URL attempts
					// below still follow.
					if (reader != null)
					{
						try
						{
							document = global::com.soldetro.util.xml.TSXMLDocumentSerialization.parse(this, reader);
						}
						catch (global::org.xml.sax.SAXParseException uee)
						{
						}
						catch (global::java.lang.reflect.InvocationTargetException ite)
						{
						}
						catch (global::java.io.CharConversionException ce)
						{
						}
					}
					
					// Without a parsed document, file or URL there is nothing left to try.
					if (document == null && getFile() == null && getURL() == null)
						return false;
					if (document == null)
					{
						// Only files get this size check; a URL goes straight to the parse
						// attempts.
						if (getFile() != null)
						{
							try
							{
								global::java.io.InputStream inputStream = getInputStream();
								int size = inputStream.available();
								inputStream.close();
								// If available() reports 0 bytes, read ends with an
								// IllegalArgumentException, which none of the catches in read
								// handle.
								if (size == 0)
									throw new global::java.lang.IllegalArgumentException("The file is invalid. Verity that the file is a valid XML file.");
							}
							catch (global::java.io.IOException ex1)
							{
								// Any IOException while opening or sizing the file, such as one
								// caused by a missing path, is replaced by this IOException, and
								// it propagates out of read.
								throw new global::java.io.IOException("Invalid file name " + getFile().getPath());
							}
						}
						
						// The four attempts below each open a fresh stream. A failure caught in
						// one attempt leaves document null, so the next attempt runs.
						try
						{
							global::java.io.BufferedReader stream = new global::java.io.BufferedReader(new global::java.io.InputStreamReader(getInputStream(), "UTF-8"));
							document = global::com.soldetro.util.xml.TSXMLDocumentSerialization.parse(this, stream);
						}
						catch (global::org.xml.sax.SAXParseException uee)
						{
						}
						catch (global::java.lang.reflect.InvocationTargetException ite)
						{
						}
						catch (global::java.io.CharConversionException ce)
						{
						}
						catch (global::java.io.IOException e)
						{
						}
					}
					
					if (document == null)
					{
						try
						{
							global::java.io.BufferedReader stream = new global::java.io.BufferedReader(new global::java.io.InputStreamReader(getInputStream(), "UTF-16"));
							document = global::com.soldetro.util.xml.TSXMLDocumentSerialization.parse(this, stream, true);
						}
						catch (global::org.xml.sax.SAXParseException uee)
						{
						}
						catch (global::java.lang.reflect.InvocationTargetException ite)
						{
						}
						catch (global::java.io.CharConversionException ce)
						{
						}
						catch (global::java.io.IOException e)
						{
						}
					}
					
					if (document == null)
					{
						try
						{
							// If the data is not gzip, GZIPInputStream fails with an IOException,
							// and the catch below absorbs it.
							global::java.io.BufferedInputStream buffered = new global::java.io.BufferedInputStream(new global::java.util.zip.GZIPInputStream(getInputStream()));
							global::java.io.BufferedReader stream = new global::java.io.BufferedReader(new global::java.io.InputStreamReader(buffered, "UTF-8"));
							document = global::com.soldetro.util.xml.TSXMLDocumentSerialization.parse(this, stream);
						}
						catch (global::org.xml.sax.SAXParseException uee)
						{
						}
						catch (global::java.lang.reflect.InvocationTargetException ite)
						{
						}
						catch (global::java.io.CharConversionException ce)
						{
						}
						catch (global::java.io.IOException e)
						{
						}
					}
					
					if (document == null)
					{
						try
						{
							global::java.io.BufferedInputStream buffered = new global::java.io.BufferedInputStream(new global::java.util.zip.GZIPInputStream(getInputStream()));
							global::java.io.BufferedReader stream = new global::java.io.BufferedReader(new global::java.io.InputStreamReader(buffered, "UTF-16"));
							document = global::com.soldetro.util.xml.TSXMLDocumentSerialization.parse(this, stream, true);
						}
						catch (global::org.xml.sax.SAXParseException uee)
						{
						}
						catch (global::java.lang.reflect.InvocationTargetException ite)
						{
						}
						catch (global::java.io.CharConversionException ce)
						{
						}
						catch (global::java.io.IOException e)
						{
						}
					}
					
					if (document != null)
					{
						org.w3c.dom.Element element;
						// With a tag name set, findElement searches from the document root for
						// that tag; otherwise the root element itself is processed.
						if (getTagName() != null)
							element = global::com.soldetro.util.xml.TSXMLUtilities.findElement(document.getDocumentElement(), getTagName());
						else
							element = document.getDocumentElement();
						
						int alertedOfVersion = 0;
						
						string versionAttribute = global::com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("version", element);
						// Versions are compared as strings. For example, a file version "5.1"
						// against a getVersion of "5.0" gives a compareTo above 0, so the warning
						// prints. Equal or lower versions pass silently.
						if (versionAttribute != null && getVersion() != null && !(global::java.lang.String.instancehelper_compareTo(versionAttribute, getVersion()) <= 0) && alertedOfVersion == 0)
						{
							global::com.soldetro.util.TSSystem.println("Warning: this XML file was saved with newer software, problems are possible during loading", 2);
							alertedOfVersion = 1;
						}
						
						// In strict mode a file flagged as newer is not processed, and read
						// returns false. Otherwise processing continues after the warning.
						if (!isStrict() || alertedOfVersion == 0)
						{
							processDOMElement(element);
							result = 1;
						}
					}
				}
				catch (global::com.soldetro.util.xml.TSObjectNotFoundException onfe)
				{
					// An unresolved object reference is the one failure rethrown, wrapped as a
					// runtime exception with the original attached. The exceptions caught below
					// just leave read returning false.
					global::com.soldetro.util.TSRuntimeException ex = new global::com.soldetro.util.TSRuntimeException("Invalid reference to an object in XML");
					ex.setOriginalException(onfe);
					throw ex;
				}
				catch (global::java.io.UnsupportedEncodingException)
				{
				}
				catch (global::java.lang.ClassNotFoundException)
				{
				}
				catch (global::java.lang.InstantiationException)
				{
				}
				catch (global::java.lang.IllegalAccessException)
				{
				}
				catch (global::java.lang.NoSuchMethodException)
				{
				}
				catch (global::org.xml.sax.SAXException)
				{
				}
			}
			
			return result != 0;
		}
		
		// This field is not serialized, so a deserialized reader has no Reader until setReader is
		// called and otherwise reads from its file or URL.
		[NonSerialized]
		private global::java.io.Reader reader;
		
		private global::java.net.URL url;
		
		internal global::java.io.File file;
		
		private global::com.soldetro.util.xml.TSObjectTable objectTable;
		
		public virtual void  setObjectTable(global::com.soldetro.util.xml.TSObjectTable tsot)
		{
			objectTable = tsot;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  setID(string str, object @object)
		{
			// Nested readers forward IDs up the chain, so all of them share the top reader's
			// table. At the top, a null ID or a null object is ignored.
			if (getParent() != null)
				getParent().setID(str, @object);
			else if (str != null && @object != null)
				getObjectTable().setID(str, @object);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getObject(string str)
		{
			object result = null;
			
			// Uses the same delegation as setID. A null ID at the top returns null without
			// creating or touching the table.
			if (getParent() != null)
				result = getParent().getObject(str);
			else if (str != null)
				result = getObjectTable().getObject(str);
			
			return result;
		}
		
		private bool validating;
		
		public virtual bool isValidating()
		{
			return validating;
		}
		
		public virtual void  setValidating(bool b)
		{
			validating = b;
		}
		
		private bool validatingFully;
		
		public virtual bool isValidatingFully()
		{
			return validatingFully;
		}
		
		public virtual void  setValidatingFully(bool b)
		{
			validatingFully = b;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"org.xml.sax.SAXException"})]
		public virtual void  error(global::org.xml.sax.SAXParseException saxpe)
		{
			// Validation errors whose message contains this text are ignored. Every other error is
			// thrown as a TSRuntimeException that carries the line, the column and the original
			// exception.
			if (global::java.lang.String.instancehelper_indexOf(saxpe.getMessage(), "cos-all-limited.1.2:  The minOccurs attribute") == - 1)
			{
				global::com.soldetro.util.TSRuntimeException ex = new global::com.soldetro.util.TSRuntimeException("Error encountered during validation at line #" + saxpe.getLineNumber() + ", column #" + saxpe.getColumnNumber() + ": " + saxpe.getMessage());
				ex.setOriginalException(saxpe);
				throw ex;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"org.xml.sax.SAXException"})]
		public virtual void  fatalError(global::org.xml.sax.SAXParseException saxpe)
		{
			// Fatal errors are always thrown, with no message filtering.
			global::com.soldetro.util.TSRuntimeException ex = new global::com.soldetro.util.TSRuntimeException("Fatal error encountered during validation at line #" + saxpe.getLineNumber() + ", column #" + saxpe.getColumnNumber() + ": " + saxpe.getMessage());
			ex.setOriginalException(saxpe);
			throw ex;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"org.xml.sax.SAXException"})]
		public virtual void  warning(global::org.xml.sax.SAXParseException saxpe)
		{
			// Warnings are only printed, so they do not throw.
			global::com.soldetro.util.TSSystem.println("Warning encountered during validationat line #" + saxpe.getLineNumber() + ", column #" + saxpe.getColumnNumber() + ": " + saxpe.getMessage(), 2);
		}
		
		internal string schemaLocation;
		
		public virtual string getSchemaLocation()
		{
			return schemaLocation;
		}
		
		public virtual void  setSchemaLocation(string str)
		{
			schemaLocation = str;
		}
		
		// This and the two product getters below return null unless a subclass overrides them.
		public virtual string getIdentifier()
		{
			return null;
		}
		
		protected internal virtual string getProductName()
		{
			return null;
		}
		
		protected internal virtual string getProductEdition()
		{
			return null;
		}
		
		// read checks this flag to decide whether a file flagged as newer is still processed. It
		// is false unless setStrict changes it.
		internal bool strict;
		
		public virtual void  setStrict(bool b)
		{
			strict = b;
		}
		
		private const long serialVersionUID = 1L;
		
		[global::IKVM.Attributes.HideFromJava]
		protected TSTopLevelXMLReader(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
