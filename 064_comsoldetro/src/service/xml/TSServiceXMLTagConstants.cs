/*
 * Holds the element names used in service XML: the serviceInput and serviceOutput roots, option
 * entries, and the defaults block with its optionDefaults groups and optionDefault entries.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.service.xml
{
	[SourceFile(null)]
	public class TSServiceXMLTagConstants : java.lang.Object
	{
		public const string OPTION = "option";

		public const string DEFAULTS = "defaults";

		public const string OPTION_DEFAULTS = "optionDefaults";

		public const string OPTION_DEFAULT = "optionDefault";

		public const string SERVICE_INPUT = "serviceInput";

		public const string SERVICE_OUTPUT = "serviceOutput";

		public const string NAME = "name";

		public const string PRIORITY = "priority";

		public const string FULFILLED = "fulfilled";

		/// <summary>
		/// Names the element that wraps constraint elements and carries the parent attribute.
		/// </summary>
		public const string CONSTRAINTS = "constraints";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceXMLTagConstants()
		{
		}
	}
}
