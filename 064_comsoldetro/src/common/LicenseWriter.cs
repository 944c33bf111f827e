using System;
using System.Runtime.CompilerServices;
using java.io;
using java.util.zip;
using org.w3c.dom;

namespace com.soldetro.common{
	/// <summary>
	/// Base class for writers that write a license as an XML document.
	/// </summary>
	public abstract partial class LicenseWriter : XmlElementBase
	{
		/// <summary>
		/// The writer to write to.
		/// </summary>
		internal java.io.Writer Writer;

		internal bool Indented;

		/// <summary>
		/// The name of the encoding used to write the document.
		/// </summary>
		internal string Encoding;

		internal bool Validating;

		internal string SchemaLocation;

		protected internal abstract void WriteValue(object obj);

		/// <summary>
		/// Returns whether the output is indented.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsIndented()
		{
			// A child counts as indented if it or any ancestor is; the parent is assumed to be a
			// LicenseWriter.
			return this.Indented || (GetParent() != null && ((LicenseWriter) GetParent()).IsIndented());
		}

		/// <summary>
		/// Returns the writer that this object writes to.
		/// 
		/// </summary>
		/// <returns> the writer that this object writes to.
		///  </returns>
		public virtual java.io.Writer GetWriter()
		{
			return this.Writer;
		}

		/// <summary>
		/// Returns the name of the encoding that is used to write the document.
		/// </summary>
		public virtual string GetEncoding()
		{
			return this.Encoding;
		}

		/// <summary>
		/// Writes the object to an XML DOM.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void WriteXml()
		{
			// Only the root writer builds and writes a document; a child writer does nothing here.
			if (GetParent() == null)
			{
				Document document = LicenseXml.CreateDocument();

				if (document != null)
				{
					// The root element name comes from GetElementName, which is TSI unless
					// overridden.
					Element element = document.createElement(GetElementName());

					if (GetVersion() != null)
					{
						XmlHelper.SetAttribute("version", GetVersion(), element);
					}
					if (this.GetProduct() != null)
					{
						XmlHelper.SetAttribute("product", this.GetProduct(), element);
					}
					if (GetEdition() != null)
					{
						XmlHelper.SetAttribute("edition", GetEdition(), element);
					}
					string s = GetSchemaLocation();

					if (s != null)
					{
						LicenseXml.AddSchemaLocation(s, element);
					}
					Element element1 = element;

					// In detailed mode the license attributes go on a child element, which then
					// receives the content; otherwise the root does.
					if (IsDetailed())
					{
						element1 = XmlHelper.AddChildElement(GetTagName(), element);

						XmlHelper.SetAttribute("ID", GetLicenseId(), element1);

						XmlHelper.SetAttribute("lastSaved", this.GetLastSaved(), element1);

						XmlHelper.SetAttribute("productName", this.GetProductName(), element1);

						XmlHelper.SetAttribute("licenseName", GetLicenseName(), element1);

						XmlHelper.SetAttribute("nextUpdate", GetNextUpdate(), element1);

						XmlHelper.SetAttribute("updatePeriod", GetUpdatePeriod(), element1);

						XmlHelper.SetBoolAttribute("autoRegistrationAllowed", IsAutoRegistrationAllowed(), element1);

						XmlHelper.SetAttribute("signature", GetSignature(), element1);

						XmlHelper.SetAttribute("licenseServerInstanceID", GetServerInstanceId(), element1);

						XmlHelper.SetBoolAttribute("invalidated", IsInvalidated(), element1);

						XmlHelper.SetAttribute("minimumServerVersion", GetMinimumServerVersion(), element1);

						XmlHelper.SetLongAttribute("created", GetCreated(), element1);

						XmlHelper.SetLongAttribute("perishPeriod", GetPerishPeriod(), element1);

						XmlHelper.SetLongAttribute("offlineGracePeriod", this.GetOfflinePeriod(), element1);
					}

					// Content is filled in before the transform, since WriteDocument serializes
					// the tree as it stands.
					ReadFromElement(element1);

					// The whole root element is written, not just the detail child, and the writer
					// is closed afterwards.
					LicenseXml.WriteDocument(this, document, element);
				}
			}
		}

		/// <summary>
		/// Constructs an XML writer that writes the XML to the given writer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseWriter(java.io.Writer w)
		{
			this.Indented = true;
			this.Validating = true;

			this.Writer = w;
			// UTF-8 is assumed here; SetWriter replaces it with the encoding of an
			// OutputStreamWriter.
			this.SetEncodingName("UTF-8");
		}

		/// <summary>
		/// Writes the XML to the given file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public virtual void Open(java.io.File f)
		{
			this.OpenFile(f, false, false);
		}

		/// <summary>
		/// Returns a writer for the given file, UTF-16 encoded and gzip compressed
		/// as requested; throws if the file cannot be opened, else null if it cannot be created.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		protected internal static java.io.Writer CreateWriter(java.io.File f, bool flag, bool flag1)
		{
			int i = flag ? 1 : 0;
			int j = flag1 ? 1 : 0;
			// Stays null on an unsupported encoding or an I/O error, and is returned as such.
			Object obj = null;
			string s = "UTF-8";

			if (i != 0)
			{
				s = "UTF-16";
			}
			 try
			{
				if (j == 0)
				{
					obj = new OutputStreamWriter(new FileOutputStream(f), s);
				}
				else
				{
					// The gzip stream sits under the character writer, so text is encoded first
					// and then compressed.
					obj = new OutputStreamWriter(new GZIPOutputStream(new FileOutputStream(f)), s);
				}
			}
			catch (UnsupportedEncodingException)
			{
			}
			catch (FileNotFoundException)
			{
				throw;
			}
			catch (IOException ioexception)
			{
				// The failure is only printed; the caller gets a null writer instead of an
				// exception.
				ioexception.printStackTrace();
			}
			return (java.io.Writer) obj;
		}

		/// <summary>
		/// Sets the underlying writer that the object will write to.  Any previous
		/// writer will no longer be used or closed.
		/// </summary>
		/// <param name="w"> the writer to write to. </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetWriter(java.io.Writer w)
		{
			this.Writer = w;

			if (this.Writer is OutputStreamWriter)
			{
				// For other writers the previous encoding name is kept.
				this.Encoding = ((OutputStreamWriter) this.Writer).getEncoding();
			}
			this.SetEncodingName(this.Encoding);
		}

		/// <summary>
		/// Sets whether the output is indented.
		/// </summary>
		public virtual void SetIndented(bool f)
		{
			this.Indented = f;
		}

		/// <summary>
		/// Writes the XML to the given file, UTF-16 encoded and gzip compressed
		/// as requested; compressed output is not indented.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public virtual void OpenFile(java.io.File f, bool flag, bool flag1)
		{
			this.SetWriter(CreateWriter(f, flag, flag1));

			// Compressed output is never indented, whatever was set before.
			if (flag1)
			{
				this.SetIndented(false);
			}
		}

		protected internal virtual string GetLicenseId()
		{
			return null;
		}

		private void SetEncodingName(string str)
		{
			this.Encoding = str;
		}

		protected internal virtual string GetLastSaved()
		{
			return null;
		}

		protected internal virtual string GetProductName()
		{
			return null;
		}

		protected internal virtual string GetVersion()
		{
			return null;
		}

		protected internal virtual string GetProduct()
		{
			return null;
		}

		protected internal virtual string GetEdition()
		{
			return null;
		}

		protected internal virtual string GetSignature()
		{
			return null;
		}

		protected internal virtual string GetServerInstanceId()
		{
			return null;
		}

		protected internal virtual bool IsInvalidated()
		{
			return false;
		}

		protected internal virtual long GetCreated()
		{
			return 0L;
		}

		protected internal virtual long GetPerishPeriod()
		{
			return 0L;
		}

		protected internal virtual long GetOfflinePeriod()
		{
			return 0L;
		}

		protected internal virtual string GetMinimumServerVersion()
		{
			// Empty text rather than null, unlike the other defaults here.
			return "";
		}

		protected internal virtual string GetLicenseName()
		{
			return null;
		}

		protected internal virtual string GetNextUpdate()
		{
			return null;
		}

		protected internal virtual string GetUpdatePeriod()
		{
			return null;
		}

		protected internal virtual bool IsAutoRegistrationAllowed()
		{
			return false;
		}

		protected internal virtual string GetElementName()
		{
			return "TSI";
		}

		protected internal virtual bool IsDetailed()
		{
			// True by default, so the detail child element and its attributes are written unless a
			// subclass overrides this.
			return true;
		}

		/// <summary>
		/// Returns whether this writer writes validating information.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsValidating()
		{
			// As with IsIndented, validation holds if this writer or any ancestor asks for it.
			return this.Validating || (GetParent() != null && ((LicenseWriter) GetParent()).IsValidating());
		}

		/// <summary>
		/// Returns the schema location written to the document.
		/// 
		/// </summary>
		public virtual string GetSchemaLocation()
		{
			return this.SchemaLocation;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseWriter()
		{
			// No writer is set here; one must be supplied through SetWriter or an Open method
			// before WriteXml.
			this.Indented = true;
			this.Validating = true;
		}

		/// <summary>
		/// Constructs a writer that writes to the given file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public LicenseWriter(string fileName) : this(fileName, false, false)
		{
		}

		/// <summary>
		/// Constructs a writer that writes to the given file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public LicenseWriter(java.io.File f) : this(f, false, false)
		{
		}

		/// <summary>
		/// Constructs a writer that writes to the given file, UTF-16 encoded and gzip compressed as
		/// requested.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public LicenseWriter(java.io.File f, bool flag, bool flag1) : this()
		{
			this.OpenFile(f, flag, flag1);
		}

		/// <summary>
		/// Constructs a writer that writes to the file at the given path, UTF-16 encoded and gzip
		/// compressed as requested.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public LicenseWriter(string fileName, bool flag, bool flag1) : this(new java.io.File(fileName), flag, flag1)
		{
		}

		/// <summary>
		/// Writes the XML to the file at the given path, UTF-16 encoded and gzip
		/// compressed as requested.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public virtual void OpenPath(string str, bool flag, bool flag1)
		{
			this.OpenFile(new java.io.File(str), flag, flag1);
		}

		/// <summary>
		/// Writes the XML to the file at the given path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.FileNotFoundException" })]
		public virtual void Open(string str)
		{
			this.Open(new java.io.File(str));
		}

		/// <summary>
		/// Sets whether the writer writes validating information.
		/// </summary>
		public virtual void SetValidating(bool f)
		{
			this.Validating = f;
		}

		/// <summary>
		/// Sets the schema location that the document is validated against.
		/// </summary>
		public virtual void SetSchemaLocation(string name)
		{
			this.SchemaLocation = name;
		}
	}
}
