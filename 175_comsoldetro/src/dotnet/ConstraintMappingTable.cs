/*
 * Maps constraint names to constraint classes, and type names to numbers, for the XML constraint
 * writer. The table is a shared instance built lazily. The first GetInstance call creates it and
 * fills it through Initialize; later calls return the same object.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	[Serializable]
	public class ConstraintMappingTable : com.soldetro.util.xml.TSMappingTable
	{
		private static ConstraintMappingTable instance;

		private const long serialVersionUID = -4212075681319903745L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ConstraintMappingTable GetInstance()
		{
			// The table is filled right after it is constructed, so the first caller already gets
			// the clustering and type entries.
			if (instance == null)
			{
				instance = new ConstraintMappingTable();
				instance.Initialize();
			}
			return instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintMappingTable()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddConstraintEntry(string str, java.lang.Class constraintClass)
		{
			// A class that does not derive from TSConstraint is skipped without error, so only
			// constraint classes enter the table.
			if (ikvm.@internal.ClassLiteral<com.soldetro.service.TSConstraint>.Value.isAssignableFrom(constraintClass))
			{
				this.addEntry(str, constraintClass);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			this.AddConstraintEntry("clusteringConstraint", ikvm.@internal.ClassLiteral<NodeListConstraint>.Value);
			com.soldetro.util.xml.TSMappingTableEntry typeEntry = new com.soldetro.util.xml.TSMappingTableEntry();
			// Values 1 to 3 line up with the ClusterConstraintType names; the writer maps a
			// constraint's mode back through this entry.
			typeEntry.setEnum("sameCluster", 1);
			typeEntry.setEnum("differentClusters", 2);
			typeEntry.setEnum("makeCompleteCluster", 3);
			this.addEntry("type", typeEntry);
		}

		protected ConstraintMappingTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
