/*
 * Holds the new cycle test keys: graph-wide source and target nodes and the ownerless
 * willCreateCycle result.
 */
namespace com.soldetro.dotnet
{
	public class NewCycleTestKeys : object
	{
		public const string SourceNode = "newCycleTest:graph:sourceNode";

		public const string TargetNode = "newCycleTest:graph:targetNode";

		public const string WillCreateCycle = "newCycleTest:none:willCreateCycle";

		public NewCycleTestKeys()
		{
		}
	}
}
