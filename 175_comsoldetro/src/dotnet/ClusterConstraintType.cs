/*
 * Holds the three cluster constraint type names as string constants, matching the enum names that
 * ConstraintMappingTable maps to 1, 2 and 3.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ClusterConstraintType : java.lang.Object
	{
		public const string SameCluster = "sameCluster";

		public const string DifferentClusters = "differentClusters";

		public const string MakeCompleteCluster = "makeCompleteCluster";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClusterConstraintType()
		{
		}
	}
}
