/*
 * Adds internal numeric layout values and a Children list to the graph node, for layout code to
 * fill in and read. The public constructor creates an empty list for Children. The deserialization
 * constructor assigns nothing itself and leaves all restoring to the base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.graph;
using com.soldetro.util;
using List = java.util.List;

namespace com.soldetro.common
{
	[Serializable]
	public class LayoutNode4 : TSNode
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeType() { }

		internal double Score;

		internal double Threshold;

		internal double Upper;

		internal double Value;

		internal List Children;

		internal double ExtentX;

		internal double ExtentY;

		internal double Depth;

		private const long SerialVersionUid = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutNode4()
			: base()
		{
			Children = new TSArrayList();
		}

		protected LayoutNode4(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
