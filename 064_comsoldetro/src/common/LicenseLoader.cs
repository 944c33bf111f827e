/*
 * Reads an XML document from a reader, a file or a URL and passes the chosen element to the Load
 * overload that takes an element. Load first tries a reader set by a constructor or by SetReader.
 * If that yields no document, it opens the file, or else the URL, and decodes the stream as UTF-8.
 * It then checks the version attribute of the first TSI element against GetRequiredVersion, and a
 * validating loader skips documents that are newer. The class also implements the SAX ErrorHandler
 * callbacks: errors and fatal errors become TSLicenseRuntimeException, and warnings are printed.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[Serializable]
	public abstract class LicenseLoader : XmlSettingsNode, org.xml.sax.ErrorHandler
	{
		/// <summary>
		/// The first source Load tries. It is not serialized, so a deserialized loader must get a
		/// new reader or fall back to its file or URL.
		/// </summary>
		[NonSerialized]
		private java.io.Reader reader;

		/// <summary>
		/// OpenStream prefers this over url when both are set, and Load checks that it can be read
		/// before opening it.
		/// </summary>
		internal java.io.File file;

		internal string sourceName;

		/// <summary>
		/// When true, Load skips a document whose version compares as newer than
		/// GetRequiredVersion.
		/// </summary>
		internal bool validating;

		private java.net.URL url;

		private bool lenient;

		/// <summary>
		/// Every constructor shown sets this to true; in this class it is only stored and returned.
		/// </summary>
		private bool shouldValidate;

		/// <summary>
		/// Declared for subclasses to implement; nothing in this class calls it.
		/// </summary>
		protected internal abstract void LoadFromObject(object obj);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Load()
		{
			// Stays 0, so Load returns false, unless an element is actually passed to Load below.
			int num = 0;
			// Only a loader with no parent node reads a document; a nested node returns false
			// without reading anything.
			if (this.GetParentNode() == null)
			{
				try
				{
					org.w3c.dom.Document document = null;
					java.io.Reader sourceReader = this.GetReader();
					if (sourceReader != null)
					{
						try
						{
							document = LicenseXml.ParseDocument(this, sourceReader);
						}
						catch (org.xml.sax.SAXParseException _ex)
						{
						}
						catch (java.lang.reflect.InvocationTargetException _ex)
						{
						}
						catch (java.io.CharConversionException _ex)
						{
						}
					}
					// Falls back to the file or URL when no reader was set, or when parsing the
					// reader gave nothing or threw one of the caught exceptions.
					if (document == null)
					{
						// The IOException thrown for an unreadable file is not one of the types
						// the outer handlers catch, so it leaves Load.
						if (this.GetFile() != null && !this.GetFile().canRead())
						{
							string text = new java.lang.StringBuilder().append("Invalid file name ").append(this.GetFile().getAbsolutePath()).toString();
							throw new java.io.IOException(text);
						}
						java.io.InputStream inputStream;
						java.io.BufferedReader bufferedReader;
						try
						{
							inputStream = this.OpenStream();
							// The stream is decoded as UTF-8 whatever encoding the file declares.
							bufferedReader = new java.io.BufferedReader(new java.io.InputStreamReader(inputStream, "UTF-8"));
							document = LicenseXml.ParseDocument(this, bufferedReader);
						}
						catch (org.xml.sax.SAXParseException _ex)
						{
						}
						catch (java.lang.reflect.InvocationTargetException _ex)
						{
						}
						catch (java.io.CharConversionException _ex)
						{
						}
						catch (java.io.IOException _ex)
						{
						}
					}
					if (document != null)
					{
						// Only the first TSI element in document order is consulted for the header
						// attributes.
						org.w3c.dom.NodeList elementsByTagName = document.getElementsByTagName("TSI");
						org.w3c.dom.Node node = elementsByTagName.item(0);
						org.w3c.dom.NamedNodeMap attributes = node.getAttributes();
						org.w3c.dom.Node node2 = attributes.getNamedItem("version");
						org.w3c.dom.Node node3 = attributes.getNamedItem("product");
						org.w3c.dom.Node node4 = attributes.getNamedItem("edition");
						string text2 = null;
						if (node2 != null)
						{
							text2 = node2.getNodeValue();
						}
						if (node3 != null)
						{
							node3.getNodeValue();
						}
						if (node4 != null)
						{
							node4.getNodeValue();
						}
						org.w3c.dom.Element documentElement = document.getDocumentElement();
						// With a node name set, loading starts at that child of the root instead
						// of at the root itself.
						if (this.GetNodeName() != null)
						{
							documentElement = XmlHelper.FindChildElement(documentElement, this.GetNodeName());
						}
						int num2 = 0;
						// The comparison goes character by character, so "9.0" counts as newer
						// than "10.0". With the default GetRequiredVersion of null, no check takes
						// place.
						if (text2 != null && this.GetRequiredVersion() != null && java.lang.String.instancehelper_compareTo(text2, this.GetRequiredVersion()) > 0 && num2 == 0)
						{
							java.lang.System.@out.println("Warning: this XML file was saved with newer software, problems are possible during loading");
							num2 = 1;
						}
						// A loader that is not validating still loads after printing the warning;
						// a validating one loads only when no warning was raised.
						if (!this.IsValidating() || num2 == 0)
						{
							this.Load(documentElement);
							num = 1;
						}
					}
				}
				catch (java.io.UnsupportedEncodingException _ex)
				{
				}
				catch (java.lang.ClassNotFoundException _ex)
				{
				}
				catch (java.lang.InstantiationException _ex)
				{
				}
				catch (java.lang.IllegalAccessException _ex)
				{
				}
				catch (java.lang.NoSuchMethodException _ex)
				{
				}
				catch (org.xml.sax.SAXException _ex)
				{
				}
			}
			return num != 0;
		}

		public virtual bool IsLenient()
		{
			return this.lenient;
		}

		public virtual bool ShouldValidate()
		{
			return this.shouldValidate;
		}

		public virtual string GetSourceName()
		{
			return this.sourceName;
		}

		public virtual void SetFile(java.io.File f)
		{
			this.file = f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.io.InputStream OpenStream()
		{
			java.io.InputStream result = null;
			if (this.GetFile() != null)
			{
				result = new java.io.FileInputStream(this.GetFile());
			}
			else if (this.GetUrl() != null)
			{
				java.net.URLConnection uRLConnection = this.url.openConnection();
				string property = java.lang.System.getProperty("http.proxyUser");
				string property2 = java.lang.System.getProperty("http.proxyPassword");
				// Installs a default Authenticator for the whole process, and only when both the
				// proxy user and the proxy password system properties are non-empty.
				if (property != null && !java.lang.String.instancehelper_equals(property, "") && property2 != null && !java.lang.String.instancehelper_equals(property2, ""))
				{
					java.net.Authenticator.setDefault(new ProxyAuthenticator(this, property, property2));
				}
				// Both timeouts are 25000 ms, which is 25 seconds.
				uRLConnection.setReadTimeout(25000);
				uRLConnection.setConnectTimeout(25000);
				result = uRLConnection.getInputStream();
			}
			return result;
		}

		public virtual java.io.Reader GetReader()
		{
			return this.reader;
		}

		public virtual java.io.File GetFile()
		{
			return this.file;
		}

		public virtual java.net.URL GetUrl()
		{
			return this.url;
		}

		protected internal virtual string GetRequiredVersion()
		{
			// Returning null turns off the version check in Load; subclasses override this to
			// enable it.
			return null;
		}

		public virtual bool IsValidating()
		{
			return this.validating;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseLoader()
		{
			this.reader = null;
			this.shouldValidate = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseLoader(java.io.Reader r)
		{
			this.reader = null;
			this.shouldValidate = true;
			this.reader = r;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseLoader(java.io.File f)
		{
			this.reader = null;
			this.shouldValidate = true;
			this.file = f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseLoader(string str)
		{
			this.reader = null;
			this.shouldValidate = true;
			this.file = new java.io.File(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseLoader(java.net.URL url)
		{
			this.reader = null;
			this.shouldValidate = true;
			// Only the URL is set, so OpenStream reads from it unless a file is set later.
			this.url = url;
		}

		public virtual void SetReader(java.io.Reader r)
		{
			this.reader = r;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFilePath(string str)
		{
			// A null path clears the file, leaving the reader or the URL as the only sources.
			if (str == null)
			{
				this.SetFile((java.io.File)null);
				return;
			}
			this.SetFile(new java.io.File(str));
		}

		public virtual void SetUrl(java.net.URL url)
		{
			this.url = url;
		}

		public virtual void SetLenient(bool b)
		{
			int value = (b ? 1 : 0);
			this.lenient = (value != 0);
		}

		public virtual void SetShouldValidate(bool b)
		{
			int value = (b ? 1 : 0);
			this.shouldValidate = (value != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void error(org.xml.sax.SAXParseException saxpe)
		{
			// Turns a recoverable validation error into an unchecked exception that gives the
			// line, the column and the parser's message, and keeps the SAX exception as its
			// original.
			com.soldetro.licensing.TSLicenseRuntimeException exception = new com.soldetro.licensing.TSLicenseRuntimeException(new java.lang.StringBuilder().append("Error encountered during validation at line #").append(saxpe.getLineNumber()).append(", column #").append(saxpe.getColumnNumber()).append(": ").append(saxpe.getMessage()).toString());
			exception.setOriginalException(saxpe);
			throw exception;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fatalError(org.xml.sax.SAXParseException saxpe)
		{
			com.soldetro.licensing.TSLicenseRuntimeException exception = new com.soldetro.licensing.TSLicenseRuntimeException(new java.lang.StringBuilder().append("Fatal error encountered during validation at line #").append(saxpe.getLineNumber()).append(", column #").append(saxpe.getColumnNumber()).append(": ").append(saxpe.getMessage()).toString());
			exception.setOriginalException(saxpe);
			throw exception;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void warning(org.xml.sax.SAXParseException saxpe)
		{
			// Unlike error and fatalError, a warning is only printed and does not throw.
			java.lang.System.@out.println(new java.lang.StringBuilder().append("Warning encountered during validationat line #").append(saxpe.getLineNumber()).append(", column #").append(saxpe.getColumnNumber()).append(": ").append(saxpe.getMessage()).toString());
		}

		public virtual void SetSourceName(string str)
		{
			this.sourceName = str;
		}

		public virtual string GetAlternateName()
		{
			return null;
		}

		protected internal virtual string GetDefaultVersion()
		{
			return null;
		}

		protected internal virtual string GetProductAttribute()
		{
			return null;
		}

		public virtual void SetValidating(bool b)
		{
			int value = (b ? 1 : 0);
			this.validating = (value != 0);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected LicenseLoader(global::System.Runtime.Serialization.SerializationInfo serializationinfo, global::System.Runtime.Serialization.StreamingContext streamingcontext) : base(serializationinfo, streamingcontext)
		{
		}
	}
}
