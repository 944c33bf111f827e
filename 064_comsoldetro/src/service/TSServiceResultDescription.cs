/*
 * Option description for a service result. It reuses TSOptionItemDescription unchanged and always
 * passes false for deprecated, so a result description never reports itself as deprecated.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service
{

	[Serializable]
	[SourceFile(null)]
	public class TSServiceResultDescription : com.soldetro.util.option.TSOptionItemDescription
	{
		private const long serialVersionUID = 1573246124435544673L;

		public TSServiceResultDescription(string name, string context, string type, string textDescription, com.soldetro.util.TSOrderedHashtable enumsTable, bool exposed)
			: base(name, context, type, textDescription, enumsTable, exposed, false)
		{
		}

		[HideFromJava]
		protected TSServiceResultDescription(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}
	}

}
