/*
 * Holds the XML attribute names "name", "value" and "type" as compile-time string constants for
 * shared use.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class XmlAttributeNames : object
	{
		public const string Name = "name";

		public const string Value = "value";

		public const string Type = "type";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlAttributeNames()
		{
		}
	}
}
