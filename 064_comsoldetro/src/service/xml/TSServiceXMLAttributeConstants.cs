/*
 * Holds the attribute names used in service XML: an option's name, value and context, a type, and
 * the parent ID on the constraints element.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.service.xml
{
	[SourceFile(null)]
	public class TSServiceXMLAttributeConstants : java.lang.Object
	{
		public const string NAME = "name";

		public const string CONTEXT = "context";

		public const string VALUE = "value";

		public const string TYPE = "type";

		public const string PARENT = "parent";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceXMLAttributeConstants()
		{
		}
	}
}
