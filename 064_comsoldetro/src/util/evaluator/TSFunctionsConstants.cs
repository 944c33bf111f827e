/*
 * Gathers shared string constants such as "drivers", "functions", "parameters" and "comparator" in
 * one class, so code using these names can refer to a single spelling; the class holds no state
 * and has only an empty constructor.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;


namespace com.soldetro.util.evaluator
{
	[SourceFile(null)]
	public class TSFunctionsConstants : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSFunctionsConstants()
		{
		}

		public const string DRIVERS = "drivers";

		public const string DRIVER = "driver";

		public const string URL_TEMPLATE = "urlTemplate";

		public const string FUNCTION_DEFINITIONS = "functions";

		public const string GROUP = "group";

		public const string FUNCTION = "function";

		public const string EVALUATOR = "evaluator";

		public const string DESCRIPTION = "description";

		public const string PARAMETERS = "parameters";

		public const string PARAMETER = "parameter";

		public const string CLASS = "class";

		public const string NAME = "name";

		/// <summary>
		/// The only value here that begins with an uppercase letter, so any case-sensitive
		/// comparison against it must use "Basic" exactly.
		/// </summary>
		public const string BASIC = "Basic";

		public const string OPTIONAL = "optional";

		public const string COMPARATOR_DEFINITIONS = "comparatorDefinitions";

		public const string COMPARATOR = "comparator";

		public const string FOLDER = "folder";

		public const string ACTION = "action";
	}
}
