using System;

using org.w3c.dom;

using IKVM.Attributes;

namespace com.soldetro.common
{
	/// <summary>
	/// An XML settings node that holds a reference map.
	/// </summary>
	[Serializable]
	public class AttributeMapHolder : XmlSettingsNode
	{
		public AttributeMapHolder()
		{
		}

		/// <summary>
		/// Empty implementation for backwards compatibility.
		/// </summary>
		/// <param name="element"> </param>
		public override void Load(Element element)
		{
		}

		/// <summary>
		/// Returns the reference map, or <code>null</code> if none has been set.
		/// </summary>
		/// <returns> the reference map, or <code>null</code>. </returns>
		public virtual java.util.Map AttributeMap()
		{
			// May be null until the setter is called.
			return attributeMap;
		}

		/// <summary>
		/// Sets the new reference map.
		/// </summary>
		/// <param name="map"> the new reference map. </param>
		public virtual void AttributeMap(java.util.Map map)
		{
			// Stores the caller's map reference as given; later changes to that map are seen here.
			attributeMap = map;
		}

		[HideFromJava]
		protected AttributeMapHolder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		   : base(info, context)
		{
		}

		/// <summary>
		/// Not loaded from XML, since Load is empty; set only through the setter.
		/// </summary>
		private java.util.Map attributeMap;
	}
}
