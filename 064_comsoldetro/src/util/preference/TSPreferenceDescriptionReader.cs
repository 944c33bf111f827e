/*
 * Parses a whole preference description file into an option item description manager and keeps one
 * cached reader per file name, reached through getReader. The constructors run the overridden
 * read, which reads the header as the base class does, creates a fresh manager and fills it from
 * every preference element. ReadPreferences takes each element's attributes, enum list and default
 * value, then follows the root's parent attribute to load the parent file's preferences into the
 * same manager. A failure on a single preference is logged and skipped, while a failure to load a
 * file is wrapped in TSPreferenceException.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.util.option;
using com.soldetro.util.preference.xml;
using com.soldetro.util.xml;
using org.w3c.dom;
namespace com.soldetro.util.preference
{
	[SourceFile("TSPreferenceDescriptionReader.java")]
	public partial class TSPreferenceDescriptionReader : TSPreferenceDescriptionHeaderReader
	{
		private TSOptionItemDescriptionManager descriptionManager;
		/// <summary>
		/// Cache shared by every caller of getReader, mapping a file name to its reader.
		/// </summary>
		private static java.util.Map readers;

		static TSPreferenceDescriptionReader()
		{
			readers = new TSHashMap();
		}

		private TSPreferenceDescriptionReader(string fileName)
			: base(fileName)
		{
			optionsFileName = fileName;
			read();
		}

		/// <summary>
		/// Turns a list such as "LEFT=0, RIGHT=1" into LEFT mapped to 0 and RIGHT mapped to 1,
		/// keeping insertion order. Equals signs, commas and spaces all act as separators, so
		/// tokens alternate name then value. An empty string yields null. An odd token count or a
		/// non-integer value throws a runtime exception, which ReadPreferences catches for each
		/// preference.
		/// </summary>
		private TSOrderedHashtable ParseEnums(string enums)
		{
			TSOrderedHashtable result = null;
			if (!java.lang.String.instancehelper_equals(enums, ""))
			{
				result = new TSOrderedHashtable();
				java.util.StringTokenizer stringTokenizer = new java.util.StringTokenizer(enums, "=, ");
				while (true)
				{
					if (stringTokenizer.hasMoreTokens())
					{
						string text = stringTokenizer.nextToken();
						string value = stringTokenizer.nextToken();
						java.lang.Integer value2 = new java.lang.Integer(value);
						result.put(text, value2);
						continue;
					}
					break;
				}
			}
			return result;
		}

		private void ReadPreferences(Element sampleElement)
		{
			// Collects all descendant preference elements in document order, not only direct
			// children.
			NodeList elementsByTagName = sampleElement.getElementsByTagName("preference");
			for (int num = 0; num < elementsByTagName.getLength(); num++)
			{
				try
				{
					Element element = (Element)elementsByTagName.item(num);
					string attribute = element.getAttribute("name");
					string attribute2 = element.getAttribute("context");
					string attribute3 = element.getAttribute("type");
					string attribute4 = element.getAttribute("unexposed");
					string attribute5 = element.getAttribute("deprecated");
					string attribute6 = element.getAttribute("range");
					TSOrderedHashtable enumsTable = ParseEnums(element.getAttribute("enums"));
					object defaultValueOption = ReadDefaultValue(element);
					// Any text other than exactly "true" leaves a preference exposed, and only
					// exactly "true" marks it deprecated; a missing attribute reads as empty.
					bool exposedOption = !java.lang.String.instancehelper_equals(attribute4, "true");
					bool deprecatedOption = java.lang.String.instancehelper_equals(attribute5, "true");
					descriptionManager.addItem(new TSConstrainedOptionItemDescription(attribute, attribute2, attribute3, GetDescriptionText(element), enumsTable, exposedOption, deprecatedOption, 0, 1, defaultValueOption, attribute6));
				}
				catch (Exception ex2)
				{
					java.lang.RuntimeException ex = ByteCodeHelper.MapException<java.lang.RuntimeException>(ex2, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					TSSystem.printException(ex, 2);
				}
			}
			// The parent's preferences are added after this file's own, into the same manager.
			// Errors while loading the parent are not caught here and propagate to read.
			string attribute8 = sampleElement.getAttribute("parent");
			if (attribute8 != null && !java.lang.String.instancehelper_equals(attribute8, ""))
			{
				Document document = TSXMLDocumentSerialization.createDocument(attribute8, false, false);
				Element documentElement = document.getDocumentElement();
				ReadPreferences(documentElement);
			}
		}

		/// <summary>
		/// Checks in order. The text "none" gives null. With an enum list, the default is looked up
		/// by name, giving null if no name matches. Boolean gives true only for the text "true" in
		/// any case. Integer, Short and Long go through the Integer constructor, Double parses the
		/// text, and String keeps it as is. Any other type is read from the first nested default
		/// element through the XML helper.
		/// </summary>
		private object ReadDefaultValue(Element preferenceElement)
		{
			string defaultText = preferenceElement.getAttribute("default");
			TSOrderedHashtable enumValues = ParseEnums(preferenceElement.getAttribute("enums"));
			string typeName = preferenceElement.getAttribute("type");
			object result;
			if (java.lang.String.instancehelper_equals(defaultText, "none"))
			{
				result = null;
			}
			else if (enumValues != null)
			{
				result = enumValues.get(defaultText);
			}
			else if (java.lang.String.instancehelper_equals(typeName, "Boolean"))
			{
				result = java.lang.Boolean.valueOf(defaultText);
			}
			else if (java.lang.String.instancehelper_equals(typeName, "Integer") || java.lang.String.instancehelper_equals(typeName, "Short") || java.lang.String.instancehelper_equals(typeName, "Long"))
			{
				result = new java.lang.Integer(defaultText);
			}
			else if (java.lang.String.instancehelper_equals(typeName, "Double"))
			{
				result = new java.lang.Double(defaultText);
			}
			else if (java.lang.String.instancehelper_equals(typeName, "String"))
			{
				result = defaultText;
			}
			else
			{
				NodeList defaultElements = preferenceElement.getElementsByTagName("default");
				Element defaultElement = (Element)defaultElements.item(0);
				// The helper is chosen by this reader's file name, so non-primitive defaults are
				// resolved per description file.
				TSPreferenceXMLHelper xmlHelper = TSPreferenceXMLHelper.getXMLHelper(getFileName());
				result = xmlHelper.readObject(defaultElement, typeName);
			}
			return result;
		}

		/// <summary>
		/// Replaces the base read, and the base constructor calls it virtually. Unlike the base
		/// version, a Java exception becomes a TSPreferenceException whose message names the file
		/// and adds, in parentheses, the cause's class name and message. Non-Java exceptions are
		/// rethrown.
		/// </summary>
		protected internal override void read()
		{
			try
			{
				Document document = TSXMLDocumentSerialization.createDocument(optionsFileName, false, false);
				Element documentElement = document.getDocumentElement();
				textDescription = GetDescriptionText(documentElement);
				preferenceSetName = documentElement.getAttribute("name");
				parentFileName = documentElement.getAttribute("parent");
				descriptionManager = new TSOptionItemDescriptionManager();
				ReadPreferences(documentElement);
			}
			catch (Exception ex3)
			{
				java.lang.Exception ex4 = ByteCodeHelper.MapException<java.lang.Exception>(ex3, ByteCodeHelper.MapFlags.None);
				if (ex4 == null)
				{
					throw;
				}
				string cause = new java.lang.StringBuilder().append("(Caused by: ").append(java.lang.Object.instancehelper_getClass(ex4).getName()).append(": ").append(java.lang.Throwable.instancehelper_getMessage(ex4)).append(")").toString();
				string obj = new java.lang.StringBuilder().append("Exception occured while reading preference description file ").append(optionsFileName).append(".\n").append(cause).toString();
				throw new TSPreferenceException(obj);
			}
		}

		/// <summary>
		/// Returns the cached reader if this name was seen before; otherwise builds one, which
		/// parses the file, and caches it. If construction throws, nothing is cached, so a later
		/// call tries again.
		/// </summary>
		public static TSPreferenceDescriptionReader getReader(string fileName)
		{
			TSPreferenceDescriptionReader reader;
			if (readers.containsKey(fileName))
			{
				reader = (TSPreferenceDescriptionReader)readers.get(fileName);
			}
			else
			{
				reader = new TSPreferenceDescriptionReader(fileName);
				readers.put(fileName, reader);
			}
			return reader;
		}

		/// <summary>
		/// The manager built by the latest read, holding the items of this file followed by those
		/// of its parent chain.
		/// </summary>
		public virtual TSOptionItemDescriptionManager getPreferenceDescription()
		{
			return descriptionManager;
		}
	}
}
