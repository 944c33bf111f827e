using System;
using System.Runtime.Serialization;

namespace com.soldetro.common
{


	/// <summary>
	/// The root of all classes for importing andexporting SoldeTro graphs and
	/// client data. It provides common methods and utilities.
	/// 
	/// </summary>
	[Serializable]
	abstract public class XmlSettingsNode : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{

		/// <summary>
		/// The parent structure of this XMLStructure. Parents can delegate
		/// attribute management to their children.
		/// </summary>
		private XmlSettingsNode parentNode;

		/// <summary>
		/// Sets the parent of this XMLStructure. Parents can delegate attribute
		/// management to their children.
		/// 
		/// </summary>
		/// <param name="c"> The new parent of this XMLStructure. </param>
		public virtual void SetParentNode(XmlSettingsNode c)
		{
			parentNode = c;
		}

		/// <summary>
		/// Create a child of this XML element with the given name in XML document
		/// t in order to represent an analyzer's information.
		/// 
		/// </summary>
		/// <param name="e"> This element. </param>
		/// <param name="str"> The name of the child XML element.
		/// 
		/// </param>
		/// <returns> The child XML element. </returns>
		public org.w3c.dom.Element FindChildElement(org.w3c.dom.Element e, string str)
		{
			// This only forwards to XmlHelper and touches no state, so it gives the same result
			// whichever node it is called on.
			return XmlHelper.FindChildElement(e, str);
		}

		/// <summary>
		/// The name of this exporter that appears in the "type" attribute of the <export>
		/// element of the TSE file.
		/// 
		/// </summary>
		/// <returns> The name of this exporter. </returns>
		public virtual string GetNodeName()
		{
			return nodeName;
		}

		/// <summary>
		/// Sets the name of this exporter that appears in the "type" attribute of the
		/// <export> element of the T-Set XML file.
		/// 
		/// </summary>
		/// <param name="str"> The name of this exporter. </param>
		protected internal virtual void SetNodeName(string str)
		{
			nodeName = str;
		}

		/// <summary>
		/// The human-readable name of this exporter.
		/// </summary>
		internal string nodeName;

		/// <summary>
		/// Gets the client data object belonging to this PFEInclusiveXMLStructure.
		/// 
		/// </summary>
		/// <param name="str"> The name of the property to be retrieved from the client data. </param>
		/// <returns> The value associated with the property name in the client data. </returns>
		public virtual object GetSetting(string str)
		{
			// With no parent the lookup ends here and returns null, so a root node without an
			// override reports every setting as absent.
			object c = null;
			if (GetParentNode() != null)
			{
				// Lookups walk up the parent chain until some node overrides this method; each
				// level adds one call.
				c = GetParentNode().GetSetting(str);
			}
			return c;
		}

		/// <summary>
		/// Sets the client data object belonging to this PFEInclusiveXMLStructure.
		/// 
		/// </summary>
		/// <param name="str"> The name of the property to be set in the client data. </param>
		/// <param name="obj"> The value to be attached to the specified property name. </param>
		public virtual void SetSetting(string str, object obj)
		{
			// With no parent the value is dropped silently and nothing is stored.
			if (GetParentNode() != null)
			{
				GetParentNode().SetSetting(str, obj);
			}
		}

		/// <summary>
		/// The parent structure of this XMLStructure. Parents can delegate attribute * management to their children.  
		/// 
		/// </summary>
		/// <returns> The parent of this XMLStructure. </returns>
		public virtual XmlSettingsNode GetParentNode()
		{
			return parentNode;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlSettingsNode()
		{
		}



		/// <summary>
		/// Saves into an XML representation.
		/// 
		/// </summary>
		/// <param name="e">  the XML element to which this object saves. </param>
		public abstract void Load(org.w3c.dom.Element e);

		/// <summary>
		/// Special serialization constructor.
		/// </summary>
		[System.Security.SecurityCritical]
		protected XmlSettingsNode(SerializationInfo c, StreamingContext d) : this()
		{
			// Fields are restored through the IKVM serialization bridge after the default
			// constructor has run, so anything it sets is then overwritten by the stored state.
			ikvm.@internal.Serialization.readObject(this, c);
		}

		/// <summary>
		/// Special serialization method.
		/// </summary>
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo c, StreamingContext d)
		{
			ikvm.@internal.Serialization.writeObject(this, c);
		}

		/// <summary>
		/// The explicit interface method forwards to the virtual one so subclasses can override the
		/// serialized data while the runtime still finds the interface entry.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo c, StreamingContext d)
		{
			this.GetObjectData(c, d);
		}
	}

}
