/*
 * Holds the cycle-breaking edge detection keys: two ownerless edge lists, one of them for
 * reflexive edges, and a backward value kept per edge.
 */
namespace com.soldetro.dotnet
{
	public class CycleBreakingEdgeKeys : object
	{
		public const string EdgeList = "cycleBreakingEdgeDetection:none:edgeList";

		public const string ReflexiveEdgeList = "cycleBreakingEdgeDetection:none:reflexiveEdgeList";

		public const string EdgeBackward = "cycleBreakingEdgeDetection:edge:backward";

		public CycleBreakingEdgeKeys()
		{
		}
	}
}
