/*
 * Extends an option description with the constraints TSOptionHelper relies on: a minimum and
 * maximum count, a default value and a range kept as free text. TSOptionHelper casts each
 * description it looks up to this type. It uses the default when no value is stored, and an option
 * with minArity above 0 and no default is treated as a missing required option.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.util.option
{

	[Serializable]
	[SourceFile(null)]
	public class TSConstrainedOptionItemDescription : TSOptionItemDescription
	{
		private int minArity;
		private int maxArity;
		private object defaultValue;
		private string range;
		private const long serialVersionUID = -6030576883741417765L;

		public virtual object getDefault()
		{
			return this.defaultValue;
		}

		public virtual int getMinArity()
		{
			return this.minArity;
		}

		public virtual int getMaxArity()
		{
			return this.maxArity;
		}

		public virtual string getRange()
		{
			return this.range;
		}

		public TSConstrainedOptionItemDescription(string name, string context, string type, string textDescription, com.soldetro.util.TSOrderedHashtable enumsTable, bool exposed, bool deprecated, int minArity, int maxArity, object defaultValue, string range)
			: base(name, context, type, textDescription, enumsTable, exposed, deprecated)
		{
			this.minArity = minArity;
			this.maxArity = maxArity;
			this.defaultValue = defaultValue;
			this.range = range;
		}

		[HideFromJava]
		protected TSConstrainedOptionItemDescription(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}
	}

}
