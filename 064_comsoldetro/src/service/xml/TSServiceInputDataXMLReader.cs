/*
 * Reads a service input element from a DOM tree into a TSServiceInputData object.
 * processDOMElement resolves the service name first, because default, option and constraint
 * parsing all ask the service name for type strings, value conversion and option descriptions.
 * Unless latest-defaults mode is set, it then applies per-type option defaults to each graph
 * object in the top-level object table, then applies explicit options, and finally hands the
 * constraints element to the service name. A value is written only when it differs from the
 * described default or from an existing value.
 */
using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.util.xml;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.xml
{
	[System.Serializable]
	public class TSServiceInputDataXMLReader : TSTopLevelXMLReader
	{
		internal TSServiceInputData ServiceInputData;

		internal string Identifier;

		/// <summary>
		/// When true, processDOMElement skips the defaults element entirely.
		/// </summary>
		internal bool UsingLatestDefaults;

		private const long serialVersionUID = -801510032711507389L;

		private static CallerID callerId;

		public TSServiceInputData getServiceInputData()
		{
			return ServiceInputData;
		}

		/// <summary>
		/// Keeps only PrinoVanObject values from the top-level object table, excluding
		/// TSChildGraphForestEdge instances; these are the objects parseDefaults applies type
		/// defaults to.
		/// </summary>
		private java.util.List collectionObjectsOnly()
		{
			java.util.List graphObjects = new ObjectLinkedList();
			java.util.Iterator values = getTopLevelObjectTable().getValues().iterator();
			while (values.hasNext())
			{
				object value = values.next();
				if (value is PrinoVanObject && !(value is TSChildGraphForestEdge))
				{
					graphObjects.add(value);
				}
			}
			return graphObjects;
		}

		/// <summary>
		/// The tag name is always "serviceInput" whatever is passed; a null name leaves Identifier
		/// null so setServiceInputData can fill it later.
		/// </summary>
		private void setRootNodeName(string name)
		{
			Identifier = name;
			setTagName("serviceInput");
		}

		/// <summary>
		/// Enumerated options are converted by the description itself; other types are converted by
		/// the service name according to the description's type, and the result stays null when no
		/// service name is set.
		/// </summary>
		private object convertNameToValue(string name, com.soldetro.util.option.TSOptionItemDescription desc)
		{
			object value = null;
			com.soldetro.util.TSOrderedHashtable enums = desc.getEnumsTable();
			if (enums != null)
			{
				value = desc.convertStringToValue(name);
			}
			else
			{
				TSServiceName serviceName = getServiceInputData().getServiceName();
				if (serviceName != null)
				{
					value = serviceName.convertStringToValue(desc.getType(), name, this);
				}
			}
			return value;
		}

		/// <summary>
		/// Maps each optionDefaults element's type attribute to that element, so a later element
		/// with the same type replaces an earlier one. Each graph object then gets every
		/// optionDefault child of the element matching its type string; objects with a null or
		/// unmatched type string are left alone.
		/// </summary>
		private void parseDefaults(org.w3c.dom.Element e)
		{
			org.w3c.dom.Element defaultsElement = TSXMLUtilities.findElement(e, "defaults");
			if (defaultsElement == null)
			{
				return;
			}

			java.util.List optionDefaultsList = TSXMLUtilities.getChildrenByName("optionDefaults", defaultsElement);
			java.util.Map defaultsByType = new SerializableHashtable(optionDefaultsList.size());
			java.util.Iterator optionDefaults = optionDefaultsList.iterator();
			while (optionDefaults.hasNext())
			{
				org.w3c.dom.Element optionDefaultsElement = (org.w3c.dom.Element)optionDefaults.next();
				string type = TSXMLUtilities.parseStringAttribute("type", optionDefaultsElement);
				defaultsByType.put(type, optionDefaultsElement);
			}

			java.util.Iterator graphObjects = collectionObjectsOnly().iterator();
			while (graphObjects.hasNext())
			{
				object graphObject = graphObjects.next();
				string typeName = getServiceInputData().getServiceName().getTypeString(graphObject);
				if (typeName != null)
				{
					org.w3c.dom.Element typeDefaults = (org.w3c.dom.Element)defaultsByType.get(typeName);
					if (typeDefaults != null)
					{
						java.util.Iterator defaults = TSXMLUtilities.getChildrenByName("optionDefault", typeDefaults).iterator();
						while (defaults.hasNext())
						{
							parseAndSetDefault((org.w3c.dom.Element)defaults.next(), graphObject);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shared by defaults and explicit options; returns without change when there is no service
		/// name, and ignores names absent from the service's input description.
		/// </summary>
		private void parseAndSetDefault(org.w3c.dom.Element e, object context)
		{
			string name = TSXMLUtilities.parseStringAttribute("name", e);
			string value = TSXMLUtilities.parseStringAttribute("value", e);
			TSServiceName serviceName = getServiceInputData().getServiceName();
			if (serviceName == null)
			{
				return;
			}

			com.soldetro.util.option.TSConstrainedOptionItemDescription desc =
				(com.soldetro.util.option.TSConstrainedOptionItemDescription)serviceName.getServiceDescription().getInputDescription().getItem(name);
			if (desc != null)
			{
				object newValue = convertNameToValue(value, desc);
				object currentValue = getServiceInputData().getValue(context, name);
				// Writes when the parsed value differs from the described default, or when the
				// object already holds a different value. Example: with default 10 and parsed 10,
				// a current value of null gives no write, but a current value of 5 is overwritten
				// with 10.
				if (!com.soldetro.util.TSSystem.equals(newValue, desc.getDefault()) ||
					currentValue != null && !com.soldetro.util.TSSystem.equals(newValue, currentValue))
				{
					getServiceInputData().setOption(context, name, newValue);
				}
			}
		}

		public virtual bool isUsingLatestDefaults()
		{
			return UsingLatestDefaults;
		}

		protected internal virtual void parseConstraints(org.w3c.dom.Element e)
		{
			org.w3c.dom.Element constraintsElement = TSXMLUtilities.findElement(e, "constraints");
			TSServiceName serviceName = getServiceInputData().getServiceName();
			if (constraintsElement != null && serviceName != null)
			{
				serviceName.readConstraintManager(constraintsElement, this);
			}
		}

		/// <summary>
		/// A context of "none" applies the option with a null context; any other name must resolve
		/// through getObject, or TSObjectNotFoundException stops parsing of the remaining options.
		/// </summary>
		protected internal virtual void parseOptions(org.w3c.dom.Element e)
		{
			java.util.Iterator options = TSXMLUtilities.getChildrenByName("option", e).iterator();
			while (options.hasNext())
			{
				org.w3c.dom.Element option = (org.w3c.dom.Element)options.next();
				string contextName = TSXMLUtilities.parseStringAttribute("context", option);
				object context = null;
				if (!"none".Equals(contextName))
				{
					context = getObject(contextName);
					if (context == null)
					{
						throw new TSObjectNotFoundException(contextName);
					}
				}
				parseAndSetDefault(option, context);
			}
		}

		/// <summary>
		/// Does nothing without input data or when a service name is already set, so an existing
		/// name is never replaced.
		/// </summary>
		protected internal virtual void parseServiceName(org.w3c.dom.Element e)
		{
			if (getServiceInputData() == null || getServiceInputData().getServiceName() != null)
			{
				return;
			}

			TSServiceName layoutServiceName = null;
			TSServiceName dotNetServiceName = null;

			try
			{
				com.soldetro.util.TSSystem.useReflection("com.soldetro.service.layout.SynoFenServiceName");
				java.lang.Class serviceNameClass = java.lang.Class.forName("com.soldetro.service.layout.SynoFenServiceName", getCallerID());
				// Each public static field found is read and cast; when there are several, the
				// last one in the returned array wins.
				foreach (java.lang.reflect.Field field in serviceNameClass.getFields(getCallerID()))
				{
					if (java.lang.reflect.Modifier.isStatic(field.getModifiers()))
					{
						layoutServiceName = (TSServiceName)field.get(null, getCallerID());
					}
				}
			}
			catch (System.Exception ex)
			{
				// Exceptions that map to java.lang.Exception, such as a class that cannot be
				// found, are swallowed and leave this candidate null; other failures propagate.
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}

			try
			{
				com.soldetro.util.TSSystem.useReflection("com.soldetro.dotnet.bo");
				java.lang.Class serviceNameClass = java.lang.Class.forName("com.soldetro.dotnet.bo", getCallerID());
				foreach (java.lang.reflect.Field field in serviceNameClass.getFields(getCallerID()))
				{
					if (java.lang.reflect.Modifier.isStatic(field.getModifiers()))
					{
						dotNetServiceName = (TSServiceName)field.get(null, getCallerID());
					}
				}
			}
			catch (System.Exception ex)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}

			// With both candidates loaded, the type attribute picks the one whose default name
			// equals it, falling back to the layout name with a warning. With only one loaded,
			// that one is used regardless of the attribute; with none, the service name stays
			// unset.
			if (dotNetServiceName != null && layoutServiceName != null)
			{
				string type = TSXMLUtilities.parseStringAttribute("type", e);
				if (layoutServiceName.getDefaultName().Equals(type))
				{
					ServiceInputData.setServiceName(layoutServiceName);
				}
				else if (dotNetServiceName.getDefaultName().Equals(type))
				{
					ServiceInputData.setServiceName(dotNetServiceName);
				}
				else
				{
					ServiceInputData.setServiceName(layoutServiceName);
					com.soldetro.util.TSSystem.println("Warning: product not specified, assuming layout product", 2);
				}
			}
			else if (layoutServiceName != null)
			{
				ServiceInputData.setServiceName(layoutServiceName);
			}
			else if (dotNetServiceName != null)
			{
				ServiceInputData.setServiceName(dotNetServiceName);
			}
		}

		/// <summary>
		/// Identifier is only filled while still null: from the service name's default name if
		/// there is one, otherwise "serviceInput".
		/// </summary>
		public virtual void setServiceInputData(TSServiceInputData tssid)
		{
			ServiceInputData = tssid;
			if (Identifier == null)
			{
				TSServiceName serviceName = ServiceInputData.getServiceName();
				if (serviceName != null)
				{
					Identifier = serviceName.getDefaultName();
				}
				else
				{
					Identifier = "serviceInput";
				}
			}
		}

		/// <summary>
		/// Created on first use and then shared by every reflection call in this class.
		/// </summary>
		private static CallerID getCallerID()
		{
			if (callerId == null)
			{
				callerId = new ReflectionCallerId();
			}
			return callerId;
		}

		public TSServiceInputDataXMLReader()
			: base()
		{
			setRootNodeName((string)null);
		}

		public TSServiceInputDataXMLReader(string str)
			: base()
		{
			setRootNodeName(str);
		}

		public TSServiceInputDataXMLReader(java.io.Reader r, string str)
			: base(r)
		{
			setRootNodeName(str);
		}

		public TSServiceInputDataXMLReader(java.io.Reader r)
			: base(r)
		{
			setRootNodeName((string)null);
		}

		public TSServiceInputDataXMLReader(java.io.File f, string str)
			: base(f)
		{
			setRootNodeName(str);
		}

		public TSServiceInputDataXMLReader(java.io.File f)
			: base(f)
		{
			setRootNodeName((string)null);
		}

		public TSServiceInputDataXMLReader(string fileName, string rootNodeName)
			: base(fileName)
		{
			setRootNodeName(rootNodeName);
		}

		public TSServiceInputDataXMLReader(java.net.URL url)
			: base(url)
		{
			setRootNodeName((string)null);
		}

		public TSServiceInputDataXMLReader(java.net.URL url, string str)
			: base(url)
		{
			setRootNodeName(str);
		}

		[HideFromJava]
		protected TSServiceInputDataXMLReader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Objects of any other type are ignored, leaving the current input data unchanged.
		/// </summary>
		protected internal override void setObjectToRead(object obj)
		{
			if (!(obj is TSServiceInputData))
			{
				return;
			}
			setServiceInputData((TSServiceInputData)obj);
		}

		/// <summary>
		/// Explicit options run after defaults, so an option whose value differs from the one a
		/// default just stored still overwrites it.
		/// </summary>
		[Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
		public override void processDOMElement(org.w3c.dom.Element e)
		{
			parseServiceName(e);
			if (!isUsingLatestDefaults())
			{
				parseDefaults(e);
			}
			parseOptions(e);
			parseConstraints(e);
		}

		public override string getIdentifier()
		{
			return Identifier;
		}

		public virtual void setIdentifier(string str)
		{
			Identifier = str;
		}

		public virtual void setUsingLatestDefaults(bool b)
		{
			UsingLatestDefaults = b;
		}

		private sealed class ReflectionCallerId : CallerID
		{
			internal ReflectionCallerId()
			{
			}
		}
	}
}
