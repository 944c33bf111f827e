/*
 * Reads one XML element that describes a property default and records its default text in a shared
 * store of field values, keyed by class, property and type. The store must be supplied through
 * SetDefaultStore before Load runs, because Load writes straight into its field-value map. A
 * context object can also be attached with SetContext.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.util;
using org.w3c.dom;

namespace com.soldetro.common
{
	[Serializable]
	public class PropertyDefaultsReader : XmlSettingsNode
	{
		private StaticFieldLoader tsdTemplateProperties;
		
		private AttributeMapHolder model;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PropertyDefaultsReader() : base()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Load(Element element)
		{
			// A null element is ignored and the store stays unchanged.
			if (element != null)
			{
				string className = element.getAttribute("class");
				string propertyName = element.getAttribute("property");
				string typeName = element.getAttribute("type");
				string defaultValue = element.getAttribute("default");
				// The key has the form class.property:type. For example, class Node, property
				// width and type int give "Node.width:int", mapped to the default text. A later
				// element with the same key overwrites the earlier default.
				this.tsdTemplateProperties.GetFieldValues().put((object) new java.lang.StringBuilder().append(className).append(".").append(propertyName).append(":").append(typeName).toString(), (object) defaultValue);
			}
		}
		
		public virtual StaticFieldLoader GetDefaultStore()
		{
			return this.tsdTemplateProperties;
		}
		
		public virtual void SetDefaultStore(StaticFieldLoader tsdTemplateProperties)
		{
			this.tsdTemplateProperties = tsdTemplateProperties;
		}
		
		public virtual void SetContext(AttributeMapHolder qeModel)
		{
			this.model = qeModel;
		}
		
		/// <summary>
		/// Serialization constructor that defers entirely to the base class.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected PropertyDefaultsReader(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
