/*
 * A graph node that carries one extra double value, read and written through GetValue and
 * SetValue; it starts at 0.0 until set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.soldetro.graph;
using java.lang;

namespace com.soldetro.common
{
	[Serializable]
	[SourceFile]
	public class ValuedNode : TSNode
	{
		private double value;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValuedNode()
		{
			GC.KeepAlive(this);
		}

		
		/// <summary>
		/// Used by .NET serialization, and only passes info and context to the base constructor.
		/// </summary>
		[HideFromJava]
		protected ValuedNode(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		
		public virtual double GetValue()
		{
			return this.value;
		}

		
		public virtual void SetValue(double d)
		{
			this.value = d;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
        {
        }
    }
}
