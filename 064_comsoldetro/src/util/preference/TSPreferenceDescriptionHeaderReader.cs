/*
 * Reads only the header of an XML preference description: the root element's description text and
 * its name and parent attributes, with the file name kept as given. The constructor stores the
 * name and then calls the virtual read, so a subclass override runs in its place.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.util.xml;
using org.w3c.dom;
namespace com.soldetro.util.preference
{
	[SourceFile("TSPreferenceDescriptionHeaderReader.java")]
	public partial class TSPreferenceDescriptionHeaderReader : java.lang.Object
	{
		protected internal string optionsFileName;
		protected internal string parentFileName;
		protected internal string preferenceSetName;
		protected internal string textDescription;

		/// <summary>
		/// Java exceptions are logged at level 2 and swallowed, which leaves the header fields
		/// null; other exceptions are rethrown.
		/// </summary>
		protected internal virtual void read()
		{
			try
			{
				Document document = TSXMLDocumentSerialization.createDocument(optionsFileName, false, false);
				Element documentElement = document.getDocumentElement();
				textDescription = GetDescriptionText(documentElement);
				// The DOM returns an empty string, not null, when an attribute is absent.
				preferenceSetName = documentElement.getAttribute("name");
				parentFileName = documentElement.getAttribute("parent");
			}
			catch (Exception ex2)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(ex2, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				TSSystem.println("Exception occured while reading preference description.", 2);
				TSSystem.printException(ex, 2);
			}
		}

		public TSPreferenceDescriptionHeaderReader(string fileName)
		{
			optionsFileName = fileName;
			read();
		}

		public virtual string getTextDescription()
		{
			return textDescription;
		}

		public virtual string getPreferenceSetName()
		{
			return preferenceSetName;
		}

		public virtual string getFileName()
		{
			return optionsFileName;
		}

		public virtual string getParentFileName()
		{
			return parentFileName;
		}
	}
}
