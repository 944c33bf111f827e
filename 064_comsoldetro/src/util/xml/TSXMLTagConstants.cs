/*
 * Shared XML tag names for names, preferences, attributes, objects and defaults. Subclasses such
 * as PrinoVanXMLTagConstants extend it, so these constants are also reachable through them.
 */
using com.soldetro.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.util.xml
{
	[SourceFile((string)null)]
	public class TSXMLTagConstants : java.lang.Object
	{
		public const string NAME = "name";

		public const string PREFERENCES = "preferences";

		public const string PREFERENCE = "preference";

		public const string ATTRIBUTE = "attribute";

		public const string OBJECT = "object";

		public const string DEFAULT = "default";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSXMLTagConstants()
		{
		}
	}
}
