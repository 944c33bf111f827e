/*
 * Serializable record for one named service item: its context, its type string, a text
 * description, an optional enum map and an exposed flag. Besides the getters, it checks the type
 * and context strings against a fixed set of graph-object type names, including the List<...> form
 * of the type. Serialization goes through IKVM's Java serialization bridge.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service
{

	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile(null)]
	public class TSServiceItemDescription : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private string name;
		private string context;
		private string type;
		private string textDescription;
		private java.util.Map enumsTable;
		private bool exposed;
		private const long serialVersionUID = -8107131021968301877L;

		// Exact, case-sensitive match against a fixed list of names. Null or any other text, such
		// as "List<TSNode>" or "tsnode", yields false.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isGraphObjectTypeName(string typeName)
		{
			if (typeName != null)
			{
				if (java.lang.String.instancehelper_equals(typeName, "TSNode") || java.lang.String.instancehelper_equals(typeName, "TSEdge") || java.lang.String.instancehelper_equals(typeName, "TSDNode") || java.lang.String.instancehelper_equals(typeName, "TSDEdge") || java.lang.String.instancehelper_equals(typeName, "PrinoVanManager") || java.lang.String.instancehelper_equals(typeName, "PrinoVan") || java.lang.String.instancehelper_equals(typeName, "TSDGraphManager") || java.lang.String.instancehelper_equals(typeName, "TSDGraph") || java.lang.String.instancehelper_equals(typeName, "TSPNode") || java.lang.String.instancehelper_equals(typeName, "TSPEdge") || java.lang.String.instancehelper_equals(typeName, "TSConnector") || java.lang.String.instancehelper_equals(typeName, "TSLabel") || java.lang.String.instancehelper_equals(typeName, "TSNodeLabel") || java.lang.String.instancehelper_equals(typeName, "TSEdgeLabel") || java.lang.String.instancehelper_equals(typeName, "TSConnectorLabel"))
				{
					return true;
				}
			}
			return false;
		}

		public virtual string getContext()
		{
			return this.context;
		}

		public virtual string getType()
		{
			return this.type;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual string getTextDescription()
		{
			return this.textDescription;
		}

		public virtual java.util.Map getEnumsTable()
		{
			return this.enumsTable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceItemDescription(string name, string context, string type, string textDescription, java.util.Map enumsTable, bool exposed)
		{
			int exposedFlag = exposed ? 1 : 0;
			this.name = name;
			this.context = context;
			this.type = type;
			this.textDescription = textDescription;
			this.enumsTable = enumsTable;
			this.exposed = exposedFlag != 0;
		}

		public virtual bool isExposed()
		{
			return this.exposed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isContextGraphObject()
		{
			// Applies the same fixed-name test to the context string instead of the type.
			return this.isGraphObjectTypeName(this.getContext());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isGraphObjectType()
		{
			return this.isGraphObjectTypeName(this.getType());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isListType()
		{
			// Any type beginning with "List" counts, with or without a parameter, for example
			// "List", "List<TSNode>" or "Listing".
			if (this.getType() != null && java.lang.String.instancehelper_startsWith(this.getType(), "List"))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isListOfGraphObjectType()
		{
			// Drops the five characters of "List<" and the last character, so "List<TSNode>" gives
			// "TSNode" and matches, while "List<Integer>" gives "Integer" and does not.
			return this.getType() != null && java.lang.String.instancehelper_startsWith(this.getType(), "List<") && this.isGraphObjectTypeName(java.lang.String.instancehelper_substring(this.getType(), 5, java.lang.String.instancehelper_length(this.getType()) - 1));
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			// Hands the whole object to IKVM's Java-style writer, which fills info; the protected
			// constructor below restores it with the matching readObject.
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			// The explicit interface method forwards to the protected virtual one, so subclasses
			// can override serialization.
			this.GetObjectData(info, streamingContext);
		}

		[HideFromJava]
		protected TSServiceItemDescription(SerializationInfo info, StreamingContext streamingContext)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}
	}

}
