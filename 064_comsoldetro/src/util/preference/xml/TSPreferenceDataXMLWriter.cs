/*
 * Writes a TSPreferenceData object as a "preferences" XML element, the counterpart of
 * TSPreferenceDataXMLReader. populateDOMElement merges the object's current values with the
 * defaults from every description file. It records which file's XML helper owns each item and then
 * writes all entries in sorted name order. A preference that has no description, or that its
 * helper cannot write, is logged and skipped.
 */
using System;

namespace com.soldetro.util.preference.xml
{
	
	public class TSPreferenceDataXMLWriter : com.soldetro.util.xml.TSTopLevelXMLWriter
	{
		/// <summary>
		/// Source of the values; it must be set through setPreferenceData or setObjectToWrite
		/// before populateDOMElement runs.
		/// </summary>
		internal TSPreferenceData PreferenceData;
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void  initTagName()
		{
			setTagName("preferences");
		}
		
		public virtual TSPreferenceData getPreferenceData()
		{
			return PreferenceData;
		}
		
		public virtual void  setPreferenceData(TSPreferenceData tspd)
		{
			PreferenceData = tspd;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLWriter() : base()
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLWriter(global::java.io.Writer w) : base(w)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("java.io.FileNotFoundException")]
		public TSPreferenceDataXMLWriter(global::java.io.File f) : base(f)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("java.io.FileNotFoundException")]
		public TSPreferenceDataXMLWriter(string str) : base(str)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void  populateDOMElement(org.w3c.dom.Element e)
		{
			// Both maps are keyed by qualified name. TreeMap keeps the output sorted, and objs
			// holds the helper that writes each item.
			global::java.util.TreeMap values = new global::java.util.TreeMap();
			global::java.util.TreeMap objs = new global::java.util.TreeMap();
			global::java.util.Iterator valueIterator = getPreferenceData().getAllValueList().iterator();
			while (valueIterator.hasNext())
			{
				com.soldetro.util.option.TSItemWrapper item = (com.soldetro.util.option.TSItemWrapper) valueIterator.next();
				// Values that are explicitly set go in first, so the default-filling loop below
				// does not overwrite them.
				values.put(item.getName(), item.getValue());
			}
			global::java.util.Iterator fileIterator = TSPreferenceHelper.getDescriptionFiles().iterator();
			while (fileIterator.hasNext())
			{
				string file = (string) fileIterator.next();
				TSPreferenceDescriptionReader reader = TSPreferenceDescriptionReader.getReader(file);
				com.soldetro.util.option.TSOptionItemDescriptionManager manager = reader.getPreferenceDescription();
				TSPreferenceXMLHelper fileHelper = TSPreferenceXMLHelper.getXMLHelper(file);
				global::java.util.Iterator itemIterator = manager.getItems().iterator();
				while (itemIterator.hasNext())
				{
					com.soldetro.util.option.TSConstrainedOptionItemDescription description = (com.soldetro.util.option.TSConstrainedOptionItemDescription) itemIterator.next();
					string itemName = description.getName();
					if (!values.containsKey(itemName))
					{
						// Items with no set value fall back to their description default, so every
						// described preference is written out.
						object defaultValue = description.getDefault();
						if (defaultValue == null)
						{
							// A null default is written as "none", which the reader turns back
							// into null.
							defaultValue = "none";
						}
						values.put(itemName, defaultValue);
					}
					// Every described item gets the helper of the file that defines it, even when
					// its value was explicitly set.
					objs.put(itemName, fileHelper);
				}
			}
			// Keys come out in ascending name order, so the elements are written alphabetically.
			global::java.util.Iterator nameIterator = values.keySet().iterator();
			while (nameIterator.hasNext())
			{
				string name = (string) nameIterator.next();
				string tagName = global::java.lang.String.instancehelper_toString(name);
				try
				{
					// A value whose name appears in no description file has no helper, so it is
					// reported as not defined.
					if (!values.containsKey(name) || !objs.containsKey(name))
					{
						string notDefined = new global::java.lang.StringBuilder().append("Preference ").append(name).append(" not defined.").toString();
						throw new TSPreferenceException(notDefined);
					}
					object value = values.get(name);
					TSPreferenceXMLHelper helper = (TSPreferenceXMLHelper) objs.get(name);
					// A false return means the helper has no writer for this value's type.
					if (!helper.writePreference(tagName, value, e))
					{
						string typeName = global::java.lang.Object.instancehelper_getClass(value).getName();
						int dotIndex = global::java.lang.String.instancehelper_lastIndexOf(typeName, ".");
						if (dotIndex > - 1)
						{
							// Keeps only the simple class name for the message, e.g.
							// "java.awt.Color" becomes "Color".
							typeName = global::java.lang.String.instancehelper_substring(typeName, dotIndex + 1, global::java.lang.String.instancehelper_length(typeName));
						}
						string notWritable = new global::java.lang.StringBuilder().append("Could not write out objects of type ").append(typeName).toString();
						throw new TSPreferenceException(notWritable);
					}
				}
				catch (global::java.lang.RuntimeException ex)
				{
					// The error is logged at level 2 and writing continues with the next
					// preference.
					TSSystem.println(new global::java.lang.StringBuilder().append("Preference ").append(name).append(" could not be written.").toString(), 2);
					TSSystem.printException(ex, 2);
				}
			}
		}

		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void  setObjectToWrite(object obj)
		{
			// Objects of other types are ignored.
			if (obj is TSPreferenceData)
			{
				setPreferenceData((TSPreferenceData) obj);
			}
		}
	}
}
