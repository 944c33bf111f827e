/*
 * Maps constraint names to constraint classes, and option names to integer enum values, through
 * one shared instance that getTable creates and fills on its first call. Canonical names go into
 * the base table through addConstraintName, while alias names go only into constraintNameMap.
 * getTypeForName looks in the alias map first and falls back to the base table, so both kinds of
 * name resolve to a class.
 */
using System;
using com.soldetro.service.layout;
using com.soldetro.util;
using com.soldetro.util.xml;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang.reflect;
using java.util;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.layout.xml
{
	[Serializable]
	public class TSConstraintEnumerationTable : TSMappingTable
	{
		/// <summary>
		/// Created by the first getTable call; later calls return this same instance with its
		/// entries.
		/// </summary>
		private static TSConstraintEnumerationTable mEnumInstance;

		/// <summary>
		/// Maps alias names to classes. Entries here are read only by getTypeForName and are never
		/// added to the base table.
		/// </summary>
		private Map constraintNameMap;

		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSConstraintEnumerationTable getTable()
		{
			if (TSConstraintEnumerationTable.mEnumInstance == null)
			{
				TSConstraintEnumerationTable.mEnumInstance = new TSConstraintEnumerationTable();
				// createDefaultEntries is private and called only here, so a table made with the
				// public constructor has no entries.
				TSConstraintEnumerationTable.mEnumInstance.createDefaultEntries();
			}
			return TSConstraintEnumerationTable.mEnumInstance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstraintEnumerationTable() : base()
		{
			this.constraintNameMap = new TSHashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createDefaultEntries()
		{
			this.addConstraintName("pointFixedRegionConstraint", ClassLiteral<TSPointFixedRegionConstraint>.Value);
			this.addConstraintName("alignmentConstraint", ClassLiteral<TSAlignmentConstraint>.Value);
			this.addConstraintName("edgeRouteConstraint", ClassLiteral<TSRouteConstraint>.Value);
			this.addConstraintName("separationConstraint", ClassLiteral<TSSeparationConstraint>.Value);
			this.addConstraintName("sequenceConstraint", ClassLiteral<TSSequenceConstraint>.Value);
			this.addConstraintName("bandFloatableRegionConstraint", ClassLiteral<TSBandFloatingRegionConstraint>.Value);
			this.addConstraintName("circleFixedRegionConstraint", ClassLiteral<TSCircleFixedRegionConstraint>.Value);
			this.addConstraintName("openGroupConstraint", ClassLiteral<TSOpenGroupConstraint>.Value);
			this.addConstraintName("closedGroupConstraint", ClassLiteral<TSClosedGroupConstraint>.Value);
			this.addConstraintName("separateGroupConstraint", ClassLiteral<TSSeparateGroupConstraint>.Value);
			this.addConstraintName("bundleConstraint", ClassLiteral<TSBundleConstraint>.Value);
			// Several aliases point at a class that also has a canonical name; for example,
			// groupConstraint and completeClusterConstraint both give TSClosedGroupConstraint. A
			// put with a name that is already present replaces the earlier class.
			this.constraintNameMapPut("exactLocationConstraint", ClassLiteral<TSPointFixedRegionConstraint>.Value);
			this.constraintNameMapPut("nodeViaConstraint", ClassLiteral<TSRouteConstraint>.Value);
			this.constraintNameMapPut("differentClustersConstraint", ClassLiteral<TSSeparateGroupConstraint>.Value);
			this.constraintNameMapPut("sameClusterConstraint", ClassLiteral<TSOpenGroupConstraint>.Value);
			this.constraintNameMapPut("circularRangeConstraint", ClassLiteral<TSCircleFixedRegionConstraint>.Value);
			this.constraintNameMapPut("completeClusterConstraint", ClassLiteral<TSClosedGroupConstraint>.Value);
			this.constraintNameMapPut("groupConstraint", ClassLiteral<TSClosedGroupConstraint>.Value);
			this.constraintNameMapPut("withinRangeConstraint", ClassLiteral<TSBandFloatingRegionConstraint>.Value);
			TSMappingTableEntry tSMappingTableEntry = new TSMappingTableEntry();
			tSMappingTableEntry.setEnum("leftToRight", 0);
			tSMappingTableEntry.setEnum("rightToLeft", 2);
			tSMappingTableEntry.setEnum("topToBottom", 3);
			tSMappingTableEntry.setEnum("bottomToTop", 1);
			this.addEntry("direction", tSMappingTableEntry);
			tSMappingTableEntry = new TSMappingTableEntry();
			tSMappingTableEntry.setEnum("horizontal", 1);
			tSMappingTableEntry.setEnum("vertical", 0);
			this.addEntry("orientation", tSMappingTableEntry);
			tSMappingTableEntry = new TSMappingTableEntry();
			// Left and top share the value 1, right and bottom share 2, and center is 0.
			tSMappingTableEntry.setEnum("left", 1);
			tSMappingTableEntry.setEnum("right", 2);
			tSMappingTableEntry.setEnum("top", 1);
			tSMappingTableEntry.setEnum("bottom", 2);
			tSMappingTableEntry.setEnum("center", 0);
			this.addEntry("alignment", tSMappingTableEntry);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void constraintNameMapPut(string name, java.lang.Class type)
		{
			this.constraintNameMap.put(name, type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addConstraintName(string name, java.lang.Class type)
		{
			// A type that is neither TSConstraint nor a subclass of it is dropped without an
			// error, so its name stays unmapped.
			if (ClassLiteral<TSConstraint>.Value.isAssignableFrom(type))
			{
				this.addEntry(name, type);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.lang.Class getTypeForName(string name)
		{
			// Example: nodeViaConstraint is found in the alias map and gives TSRouteConstraint.
			// edgeRouteConstraint is not there, so the base lookup answers with the class that
			// addConstraintName registered.
			java.lang.Class @class = (java.lang.Class)this.constraintNameMap.get(name);
			if (@class == null)
			{
				@class = base.getTypeForName(name);
			}
			return @class;
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected TSConstraintEnumerationTable(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
		{
		}
	}
}
