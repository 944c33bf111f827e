/*
 * Base for writers that produce a whole XML document. Output goes either to a Writer given
 * directly or to a File that write() opens after the DOM is populated, using the stored Unicode
 * and compression flags. Compression always turns indenting off. A writer with a parent defers
 * IDs, indenting and template use to that parent, and its write() does nothing. IDs come from a
 * lazily created object table, so one top-level writer keeps them consistent across all nested
 * writers.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.zip;
using org.w3c.dom;
using com.soldetro.common;

namespace com.soldetro.util.xml
{
	public abstract class TSTopLevelXMLWriter : TSXMLWriter
	{
		/// <summary>
		/// Created on first use by getObjectTable through the overridable createObjectTable;
		/// setObjectTable replaces it and moves the ID counter past its largest numeric ID.
		/// </summary>
		private TSObjectTable objectTable = null;
		/// <summary>
		/// file, unicode and compressed are used only if no writer has been set when write() runs.
		/// </summary>
		private File file = null;
		private bool unicode = false;
		internal bool indenting = true;
		/// <summary>
		/// Kept in step with the writer by setWriter when the writer is an OutputStreamWriter.
		/// </summary>
		internal string encoding = "UTF-8";
		internal Writer writer = null;
		internal bool usingTemplates = true;
		internal string schemaLocation = null;
		private bool compressed = false;

		protected internal abstract void setObjectToWrite(object obj);

		/// <summary>
		/// Chains with a null writer and only stores the file, so the file is not opened until
		/// write().
		/// </summary>
		public TSTopLevelXMLWriter(File f, bool useUnicode, bool useCompression)
			: this((Writer)null)
		{
			int unicodeFlag = (useUnicode ? 1 : 0);
			int compressedFlag = (useCompression ? 1 : 0);
			file = f;
			unicode = (unicodeFlag != 0);
			compressed = (compressedFlag != 0);
			if (compressedFlag != 0)
			{
				setIndenting(false);
			}
		}

		public TSTopLevelXMLWriter(Writer w)
		{
			setWriter(w);
		}

		public TSTopLevelXMLWriter(string fileName, bool useUnicode, bool useCompression)
			: this((Writer)null)
		{
			int unicodeFlag = (useUnicode ? 1 : 0);
			int compressedFlag = (useCompression ? 1 : 0);
			file = new File(fileName);
			unicode = (unicodeFlag != 0);
			compressed = (compressedFlag != 0);
			if (compressedFlag != 0)
			{
				setIndenting(false);
			}
		}

		private void setEncoding(string str)
		{
			encoding = str;
		}

		protected internal virtual TSObjectTable createObjectTable()
		{
			return new TSObjectTable();
		}

		protected internal virtual string getDefaultRootElementName()
		{
			return "TSX";
		}

		public virtual TSObjectTable getObjectTable()
		{
			if (objectTable == null)
			{
				TSObjectTable tSObjectTable = createObjectTable();
				objectTable = tSObjectTable;
			}
			return objectTable;
		}

		protected internal virtual string getProductEdition()
		{
			return null;
		}

		protected internal virtual string getProductName()
		{
			return null;
		}

		public virtual string getSchemaLocation()
		{
			return schemaLocation;
		}

		protected internal virtual string getVersion()
		{
			return null;
		}

		/// <summary>
		/// Picks UTF-16 when useUnicode is set and UTF-8 otherwise, and wraps the file stream in
		/// GZIP when compression is set. For example, (f, true, true) writes GZIP-compressed
		/// UTF-16. Encoding and I/O failures are printed and then rethrown as TSRuntimeException
		/// with the original exception attached.
		/// </summary>
		protected internal static Writer getWriterFromFile(File f, bool useUnicode, bool useCompression)
		{
			int unicodeFlag = (useUnicode ? 1 : 0);
			int compressedFlag = (useCompression ? 1 : 0);
			string encoding = "UTF-8";
			if (unicodeFlag != 0)
			{
				encoding = "UTF-16";
			}
			try
			{
				if (compressedFlag == 0)
				{
					return new OutputStreamWriter(new FileOutputStream(f), encoding);
				}
				return new OutputStreamWriter(new GZIPOutputStream(new FileOutputStream(f)), encoding);
			}
			catch (UnsupportedEncodingException exception)
			{
				TSSystem.printException(exception);
				TSRuntimeException wrapped = new TSRuntimeException(exception.getMessage());
				wrapped.setOriginalException(exception);
				throw wrapped;
			}
			catch (IOException exception)
			{
				TSSystem.printException(exception);
				TSRuntimeException wrapped = new TSRuntimeException(exception.getMessage());
				wrapped.setOriginalException(exception);
				throw wrapped;
			}
		}

		protected internal virtual bool hasOwnRoot()
		{
			return true;
		}

		/// <summary>
		/// When a parent exists, the parent's setting wins, so only the root writer's flag counts.
		/// The parent must be a TSTopLevelXMLWriter, or the cast throws.
		/// </summary>
		public virtual bool isIndenting()
		{
			bool result = indenting;
			if (getParent() != null)
			{
				result = ((TSTopLevelXMLWriter)getParent()).isIndenting();
			}
			return result;
		}

		public virtual bool isUsingTemplates()
		{
			bool result = usingTemplates;
			if (getParent() != null)
			{
				result = ((TSTopLevelXMLWriter)getParent()).isUsingTemplates();
			}
			return result;
		}

		public virtual void setFile(File f)
		{
			setFile(f, false, false);
		}

		/// <summary>
		/// Opens the file at once, and FileOutputStream truncates it. Compression turns indenting
		/// off, but an uncompressed file does not turn it back on.
		/// </summary>
		public virtual void setFile(File f, bool useUnicode, bool useCompression)
		{
			int unicodeFlag = (useUnicode ? 1 : 0);
			int compressedFlag = (useCompression ? 1 : 0);
			setWriter(getWriterFromFile(f, unicodeFlag != 0, compressedFlag != 0));
			if (compressedFlag != 0)
			{
				setIndenting(false);
			}
		}

		public virtual void setIndenting(bool b)
		{
			int num = (b ? 1 : 0);
			indenting = (num != 0);
		}

		/// <summary>
		/// The encoding is copied only from an OutputStreamWriter; any other Writer keeps the
		/// previous encoding.
		/// </summary>
		public virtual void setWriter(Writer w)
		{
			writer = w;
			if (writer is OutputStreamWriter)
			{
				setEncoding(((OutputStreamWriter)writer).getEncoding());
			}
		}

		public TSTopLevelXMLWriter()
		{
		}

		public TSTopLevelXMLWriter(string str)
			: this(str, false, false)
		{
		}

		public TSTopLevelXMLWriter(File f)
			: this(f, false, false)
		{
		}

		/// <summary>
		/// Non-string IDs are skipped, while a string that is not a decimal long makes
		/// Long.parseLong throw. For example, IDs "3" and "17" with the counter at 10 leave the
		/// counter at 18, so new IDs cannot collide with loaded ones.
		/// </summary>
		public virtual void setObjectTable(TSObjectTable tsot)
		{
			objectTable = tsot;
			Iterator iterator = tsot.getIDs().iterator();
			long maxId = -1L;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object obj = iterator.next();
				if (obj is string)
				{
					long id = java.lang.Long.parseLong((string)obj);
					if (id > maxId)
					{
						maxId = id;
					}
				}
			}
			// When the largest ID equals idCounter the counter is still moved past it.
			if (maxId >= idCounter)
			{
				idCounter = maxId + 1L;
			}
		}

		public virtual Writer getWriter()
		{
			return writer;
		}

		public virtual void setFileName(string fileName, bool useUnicode, bool useCompression)
		{
			int unicodeFlag = (useUnicode ? 1 : 0);
			int compressedFlag = (useCompression ? 1 : 0);
			setFile(new File(fileName), unicodeFlag != 0, compressedFlag != 0);
		}

		public virtual void setFileName(string str)
		{
			setFile(new File(str));
		}

		/// <summary>
		/// Only a writer with no parent serializes, and nothing is written if newDocument returns
		/// null.
		/// </summary>
		public virtual void write()
		{
			if (getParent() == null)
			{
				Document document = TSXMLDocumentSerialization.newDocument();
				if (document != null)
				{
					Element element = (Element)document.createElement(getDefaultRootElementName());
					if (getVersion() != null)
					{
						TSXMLUtilities.writeStringAttribute("version", getVersion(), element);
					}
					if (getProductName() != null)
					{
						TSXMLUtilities.writeStringAttribute("product", getProductName(), element);
					}
					if (getProductEdition() != null)
					{
						TSXMLUtilities.writeStringAttribute("edition", getProductEdition(), element);
					}
					string schemaLocation = getSchemaLocation();
					if (schemaLocation != null)
					{
						TSXMLDocumentSerialization.writeSchema(schemaLocation, element);
					}
					Element element2 = element;
					// When hasOwnRoot is true, the writer's content goes into a child element
					// named by its tag; otherwise it goes straight into the document root.
					if (hasOwnRoot())
					{
						element2 = TSXMLUtilities.createElement(getTagName(), element);
					}
					populateDOMElement(element2);
					// The file is opened only after population, so a stored file is not created or
					// truncated until the content has been built.
					if (writer == null)
					{
						setFile(file, unicode, compressed);
					}
					TSXMLDocumentSerialization.writeDocument(this, document, element);
				}
			}
		}

		/// <summary>
		/// An object not yet in the table gets the next ID and is recorded, so repeated calls for
		/// the same object return the same string.
		/// </summary>
		public override string getID(object obj)
		{
			string result;
			if (getParent() != null)
			{
				result = getParent().getID(obj);
			}
			else if (getObjectTable().contains(obj))
			{
				result = getObjectTable().getID(obj);
			}
			else
			{
				string text = NextId();
				result = text;
				getObjectTable().setID(text, obj);
			}
			return result;
		}

		/// <summary>
		/// Unlike getID, this never assigns an ID; it returns null for an object that has not been
		/// given one.
		/// </summary>
		public override string getIDReference(object obj)
		{
			string result;
			if (getParent() != null)
			{
				result = getParent().getIDReference(obj);
			}
			else if (getObjectTable().contains(obj))
			{
				result = getObjectTable().getID(obj);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public virtual string getEncoding()
		{
			return encoding;
		}

		public virtual void setUsingTemplates(bool b)
		{
			int num = (b ? 1 : 0);
			usingTemplates = (num != 0);
		}

		public static void addTemplateExclusion(string templateName, string value)
		{
			TemplateRuleProcessor.RegisterDefaultValue(templateName, value);
		}

		public virtual void setSchemaLocation(string str)
		{
			schemaLocation = str;
		}
	}
}
