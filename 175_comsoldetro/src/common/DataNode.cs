/*
 * A graph node carrying one object payload. The payload is null until SetValue; ConstraintAligner
 * stores a Profile in each node and reads it back through GetValue.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.graph;

namespace com.soldetro.common
{
	[Serializable]
    public class DataNode : TSNode
    {
		private object value;

		public virtual object GetValue()
		{
			return this.value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataNode()
		{
			this.value = null;
			GC.KeepAlive(this);
		}

		protected DataNode(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public virtual void SetValue(object newValue)
		{
			value = newValue;
		}
	}
}
