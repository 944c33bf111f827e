/*
 * Pairs a source and a target segment, casting both to EditableSegment at construction. Passing
 * any other OrientedSegment therefore throws InvalidCastException right away. The orientation
 * comes from the source segment alone; the target has no effect on GetOrientation.
 */
namespace com.soldetro.common
{
	public abstract class EndpointPair3 : global::com.soldetro.common.OrientationRule
	{
		public virtual global::com.soldetro.common.EditableSegment GetSource() {
			return source;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EndpointPair3(global::com.soldetro.common.OrientedSegment sourceSegment, global::com.soldetro.common.OrientedSegment targetSegment) {
			source = (global::com.soldetro.common.EditableSegment) sourceSegment;
			target = (global::com.soldetro.common.EditableSegment) targetSegment;
		}
		
		public virtual global::com.soldetro.common.EditableSegment GetTarget() {
			return target;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::com.soldetro.common.Orientation GetOrientation() {
			return GetSource().GetOrientationNode();
		}
		
		private global::com.soldetro.common.EditableSegment source;
		
		private global::com.soldetro.common.EditableSegment target;
	}
}
