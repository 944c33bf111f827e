using System;
using System.Runtime.Serialization;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;
using org.w3c.dom;
using com.soldetro.util.xml;
using com.soldetro.service.xml;
using System.Text;
using com.soldetro.util.option;

namespace com.soldetro.service
{
	/// <summary> <c>TSServiceName</c> is the service name of the servcie run by the service framework.
	/// Each core service is identified by a <c>TSServiceName</c>. You can use the <c>TSServiceName</c>
	/// as a parameter in user code to choose the desired service.
	/// Typically, you use the default name in your code.
	/// If you need a different name or number of underlying output data objects, you can
	/// your own service name class that extends <c>TSServiceName</c> and implements
	/// the abstract methods.
	/// </summary>
	/// <seealso cref="TSService">
	/// </seealso>
	/// <seealso cref="TSServicePool">
	/// </seealso>
	/// <seealso cref="TSNames">
	/// </seealso>
	[Serializable]
	public abstract class TSServiceName : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable, TSServiceNameInterface
	{
		private const long serialVersionUID = 1L;
	
		#region Methods
		/// <summary> This abstract method returns the service description and is implemented
		/// by a concrete service name class. <c>TSServiceDescriptionReader</c> is used
		/// to retrieve the descriptions.
		/// </summary>
		/// <returns> The <c>TSServiceDescriptionReader</c> that reads the service options.
		/// </returns>
		/// <seealso cref="TSServiceDescriptionReader">
		/// 
		/// </seealso>
		public abstract TSServiceDescriptionReader getServiceDescription();
		
		/// <summary> Gets the service name</summary>
		public abstract System.String getDefaultName();
		
		/// <summary>This abstract method retains the serializer of the service and implemented
		/// by a concret service name class. The serializer is used when you save the
		/// entire graph and with its input and output.
		/// 
		/// </summary>
		/// <returns> The serializer.</returns>
		public abstract TSSerializer getSerializer();
		
		/// <summary> This method returns the class name of the service that will be run.</summary>
		/// <returns> class name of the service</returns>
		public abstract System.String getServiceClassName();
		
		/// <summary> This method returns the full class name (with package) of the service that will be run.</summary>
		/// <returns> The full class name of the service</returns>
		public abstract System.String getServiceFullClassName();
		
		/// 
		///	<summary> This method returns the constraint writer.
		///	</summary>
		public abstract TSConstraintXMLWriter getConstraintWriter();
		
		/// <summary>
		/// This method returns the constraint reader.
		/// </summary>
		public abstract TSConstraintXMLReader getConstraintReader();
		
		/// <summary>This method reads the element and register the constraint manager reader</summary>
		public abstract void readConstraintManager(Element element, TSServiceInputDataXMLReader tsidxmlr);
		
		/// <summary> This method returns the enumeration table of the service.</summary>
		public abstract TSMappingTable getEnumerationTable();

		protected internal TSServiceName()
		{
		}

		/// <summary> Converts the list to a space separated string of the IDs of its elements.
		/// Graph objects that are not owned and unconnected non-intergraph edges are skipped.
		/// </summary>
		private System.String convertListToString(java.util.List list, TSXMLWriter tsxmlw)
		{
			// Capacity guess of 32 characters per element; the buffer still grows if IDs are
			// longer.
			StringBuilder ids = new StringBuilder(32 * list.size());
			java.util.Iterator iter = list.iterator();
			while (iter.hasNext())
			{
				object element = iter.next();
				bool store = true;

				// Objects not owned are dropped, so the saved list can be shorter than the input
				// list.
				if (element is PrinoVanObject && !((PrinoVanObject) element).isOwned())
				{
					store = false;
				}

				// do not store unconnected non-ig edges
				if (element is TSEdge && !((TSEdge) element).isIntergraphEdge() && !((TSEdge) element).isConnected())
				{
					store = false;
				}

				if (store)
				{
					// Each ID is preceded by a space, so the result starts with one; the Trim
					// below removes it, and an all-skipped list gives "".
					ids.Append(' ');
					ids.Append(tsxmlw.getID(element));
				}
			}
			// do not store space in the beginning
			return ids.ToString().Trim();
		}
		
		/// <summary> Converts the input value to a <c>String</c>. This method is used
		/// when we need to convert a <c>Object</c> to an <c>String</c>.
		/// <c>TSNode</c>, <c>TSEdge</c>, <c>PrinoVan</c> and <c>TSDGraphManager</c> values
		/// are written as their IDs, lists as space separated IDs and lists of lists
		/// with " | " between the inner lists. All other values are converted by their
		/// string representation.
		/// </summary>
		/// <param name="str">The type of input value. 
		/// </param>
		/// <param name="obj">The object value.
		/// </param>
		/// <param name="tsxmlw">The XML writer.
		/// </param>
		/// <returns> The string representation
		/// </returns>
		/// <seealso cref="TSServiceName.convertStringToValue">
		/// </seealso>
		public virtual System.String convertValueToString(System.String str, System.Object obj, TSXMLWriter tsxmlw)
		{
			// Type names are compared exactly; any other string falls through to the list checks
			// and then to ToString.
			if (str.Equals("TSNode") || str.Equals("TSEdge") || str.Equals("PrinoVan") || str.Equals("TSDGraphManager"))
			{
				return tsxmlw.getID(obj);
			}
			else if (str.StartsWith("List<List"))
			{
				// List<List<TSNode>>
				java.util.List list = (java.util.List) obj;
				System.Text.StringBuilder buff = new System.Text.StringBuilder(32 * list.size());
				if (!list.isEmpty())
				{
					java.util.Iterator iter = list.iterator();
					while (iter.hasNext())
					{
						// Each inner list gets a " | " prefix; Substring(3) drops the first one,
						// e.g. two lists "a b" and "c" give "a b | c".
						buff.Append(" | ");
						buff.Append(convertListToString((java.util.List) iter.next(), tsxmlw));
					}
					// delete the first "|"
					return buff.ToString().Substring(3);
				}
				else
				{
					return "";
				}
			}
			else if (str.StartsWith("List<"))
			{
				// List<TSNode> | List<TSEdge> | List<PrinoVan>
				return convertListToString((java.util.List) obj, tsxmlw);
			}
			else
			{
				// A null obj throws here.
				return obj.ToString();
			}
		}
		
		/// <summary> Converts the <c>String</c> to an object of the specified type. This method
		/// is used when we need to convert a <c>String</c> to an <c>Object</c>.
		/// Typically, you don't need to override this method
		/// except when you define a new type. The <c>TSServiceName</c>
		/// understands the following types:
		/// <blockquote>
		/// <pre>
		/// Double
		/// Integer
		/// String
		/// Boolean
		/// TSNode, TSEdge, PrinoVan, TSDGraphManager
		/// List&lt;...&gt;
		/// List&lt;List&lt;...&gt;&gt;
		/// </pre>
		/// The graph objects are retrieved from the <c>TSXMLReader</c>.
		/// </blockquote>
		///
		/// </summary>
		/// <param name="str1">
		/// The input value is of this type.
		/// </param>
		/// <param name="str2">
		/// The string value of to be converted.
		/// </param>
		/// <param name="tsxmlr"> The XML reader.
		/// </param>
		/// <returns> The result object representation of the input string
		/// </returns>
		public virtual System.Object convertStringToValue(System.String str1, System.String str2, com.soldetro.util.xml.TSXMLReader tsxmlr)
		{
			// A null type name gives null without reading the value.
			if (str1 == null)
			{
				return null;
			}
			else if ("Boolean".Equals(str1))
			{
				return java.lang.Boolean.valueOf(str2);
			}
			else if ("Integer".Equals(str1))
			{
				// Integer text is tried first, then double text rounded to the nearest integer,
				// e.g. "2.6" gives 3; if both fail, control falls through to the final return
				// null.
				try
				{
					return new java.lang.Integer(str2);
				}
				catch (java.lang.NumberFormatException)
				{
				}
				try
				{
					return new java.lang.Integer((int) java.lang.Math.round(java.lang.Double.parseDouble(str2)));
				}
				catch (java.lang.NumberFormatException)
				{
				}
			}
			else if ("Double".Equals(str1))
			{
				// Invalid text throws NumberFormatException; no fallback as for Integer.
				return new java.lang.Double(str2);
			}
			else if ("String".Equals(str1))
			{
				return (System.String) str2;
			}
			else if ("TSNode".Equals(str1) || "TSEdge".Equals(str1) || "PrinoVan".Equals(str1) || "TSDGraphManager".Equals(str1))
			{
				// A missing referenced object is an error rather than a null value.
				System.Object obj = tsxmlr.getObject(str2);
				if (obj == null)
				{
					throw new TSObjectNotFoundException(str2);
				}
				return obj;
			}
			else if (str1.StartsWith("List<List"))
			{
				// Must come before the "List<" branch. A null value gives an empty outer list,
				// while a non-null value always gives at least one inner list, e.g. "a b | c"
				// gives [[a, b], [c]] and "" gives [[]].
				java.util.List sourceNodeList = new com.soldetro.common.ObjectLinkedList();
				if (str2 != null)
				{
					java.util.StringTokenizer tok = new java.util.StringTokenizer(str2, " ");
					java.util.List list = new com.soldetro.common.ObjectLinkedList();
					while (tok.hasMoreTokens())
					{
						System.String s = tok.nextToken();
						// The separator must stand alone between spaces; "a|b" is treated as one
						// ID.
						if ("|".Equals(s))
						{
							sourceNodeList.add(list);
							list = new com.soldetro.common.ObjectLinkedList();
						}
						else
						{
							System.Object insertObj = tsxmlr.getObject(s);
							if (insertObj == null)
								throw new TSObjectNotFoundException(s);
							list.add(insertObj);
						}
					}
					sourceNodeList.add(list);
				}
				return sourceNodeList;
			}
			else if (str1.StartsWith("List<") && str2 != null)
			{
				java.util.List list = new com.soldetro.common.ObjectLinkedList();
				java.util.StringTokenizer tok = new java.util.StringTokenizer(str2, " ");
				while (tok.hasMoreTokens())
				{
					System.String s = tok.nextToken();
					System.Object insertObj = tsxmlr.getObject(s);
					if (insertObj == null)
						throw new TSObjectNotFoundException(s);
					list.add(insertObj);
				}
				return list;
			}
			// Unrecognised type names also give null.
			return null;
		}
		
		/// <summary> Converts an object to the string name of its type. For a given object,
		/// the converted string will be the type indexer of the object. Please refer to the
		/// <c>PrinoVanObject.getTypeObjectKey</c> method for the details of the underlying object
		/// type indexer string.
		/// </summary>
		/// <param name="obj">
		/// object to be converted.
		/// </param>
		/// <returns> The string type.
		/// </returns>
		/// <seealso cref="PrinoVanObject.getTypeObjectKey()">
		/// </seealso>
		public virtual System.String getTypeString(System.Object obj)
		{
			// Non-graph objects have no type key and give null.
			if (obj is PrinoVanObject)
			{
				PrinoVanObject gobj = (PrinoVanObject) obj;
				return gobj.getTypeObjectKey();
			}
			return null;
		}
		
		public override string toString()
		{
			return getDefaultName();
		}

		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected TSServiceName(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		#endregion
	}
}
