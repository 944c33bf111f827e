namespace com.soldetro.common
{
	// The bundle's state, read and written throughout RouteBundle.cs (see Initialize).
	public sealed partial class RouteBundle
	{
		internal EdgeList Cursors;

		internal java.util.List Chains;

		internal java.util.List StartLimits;

		internal java.util.List EndLimits;

		internal NodeList MiddleRanges;

		private int VersionId;

		internal static int VersionCounter;

		private bool Flipped;

		private int UnmatchedCount;
	}
}
