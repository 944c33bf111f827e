/*
 * Holds the one key string under which the acyclic test result is stored.
 */
namespace com.soldetro.dotnet
{
	public class AcyclicTestKeys : object
	{
		public const string Acyclic = "acyclicTest:none:acyclic";

		public AcyclicTestKeys()
		{
		}
	}
}
