/*
 * Describes one option: its name, context, type string, text description, an optional table
 * mapping enum names to values, and exposed and deprecated flags. Two converters translate between
 * option text and values through that table. Serialization goes through IKVM's Java serialization
 * bridge, and TSConstrainedOptionItemDescription and TSServiceResultDescription extend this class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.util.option
{

	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile(null)]
	public class TSOptionItemDescription : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private string name;
		private string context;
		private string type;
		private string textDescription;
		private TSOrderedHashtable enumsTable;
		private bool exposed;
		private bool deprecated;
		private const long serialVersionUID = -5521609213963227723L;
		public virtual TSOrderedHashtable getEnumsTable()
		{
			return this.enumsTable;
		}

		public virtual string getType()
		{
			return this.type;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual string getContext()
		{
			return this.context;
		}

		public virtual string getTextDescription()
		{
			return this.textDescription;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object convertStringToValue(string text)
		{
			// Returns null whenever there is no enum table, even for numeric text.
			object value = null;
			TSOrderedHashtable enums = this.getEnumsTable();
			if (enums != null)
			{
				try
				{
					// Enum names are tried first, then the text as an integer. For example, with a
					// table mapping LEFT to 0, "LEFT" gives 0, "7" gives Integer 7, and "x" fails
					// to parse and gives null.
					value = enums.@get(text);
					if (value == null)
					{
						value = new java.lang.Integer(text);
					}
				}
				catch (java.lang.NumberFormatException)
				{
					value = null;
				}
			}
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string convertValueToString(object value)
		{
			string result = null;
			if (value != null)
			{
				// The plain toString text stands unless an enum entry holds an equal value, in
				// which case that entry's key replaces it. For example, 0 becomes "LEFT" while 5
				// stays "5".
				result = java.lang.Object.instancehelper_toString(value);
				TSOrderedHashtable enums = this.getEnumsTable();
				if (enums != null)
				{
					// Stops at the first equal value in iteration order, so duplicate values map
					// to whichever key comes first; keys must be strings for the cast below.
					java.util.Iterator iterator = enums.entrySet().iterator();
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
						object entryValue = entry.getValue();
						if (java.lang.Object.instancehelper_equals(value, entryValue))
						{
							result = (string)entry.getKey();
							break;
						}
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOptionItemDescription(string name, string context, string type, string textDescription, TSOrderedHashtable enumsTable, bool exposed, bool deprecated)
		{
			int exposedFlag = exposed ? 1 : 0;
			int deprecatedFlag = deprecated ? 1 : 0;
			this.name = name;
			this.context = context;
			this.type = type;
			this.textDescription = textDescription;
			this.enumsTable = enumsTable;
			this.exposed = exposedFlag != 0;
			this.deprecated = deprecatedFlag != 0;
		}

		public virtual bool isExposed()
		{
			return this.exposed;
		}

		public virtual bool isDeprecated()
		{
			return this.deprecated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isListType()
		{
			int result = 0;
			// Prefix test only: "List", "List<Integer>" and "Listing" all count.
			if (this.getType() != null && java.lang.String.instancehelper_startsWith(this.getType(), "List"))
			{
				result = 1;
			}
			return result != 0;
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			// Hands the whole object to IKVM's Java-style writer; the protected constructor below
			// restores it with readObject.
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			this.GetObjectData(info, streamingContext);
		}

		[HideFromJava]
		protected TSOptionItemDescription(SerializationInfo info, StreamingContext streamingContext)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}
	}

}
