/*
 * An edge type carrying one double weight, 0.0 until set. The weight is read and written through
 * the accessors or through the internal field directly. The static constructor runs a static
 * initializer on TSEdge before the type is first used.
 */
using System;

namespace com.soldetro.common
{
	[global::System.Serializable]
	public class WeightedEdge : global::com.soldetro.graph.TSEdge
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeEdgeTypes() {
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public WeightedEdge() : base() {
			System.GC.KeepAlive(this);
		}
		
		public virtual double GetWeight() {
			return Weight;
		}
		
		public virtual void SetWeight(double d) {
			Weight = d;
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static WeightedEdge() {
			global::com.soldetro.graph.TSEdge.__n3f1040d18b54b1c2cd1e4b5e();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected WeightedEdge(global::System.Runtime.Serialization.SerializationInfo serializationinfo, global::System.Runtime.Serialization.StreamingContext streamingcontext) : base(serializationinfo, streamingcontext) {
		}
		
		/// <summary>
		/// Internal and writable from anywhere in the assembly, bypassing SetWeight.
		/// </summary>
		internal double Weight;
	}
}
