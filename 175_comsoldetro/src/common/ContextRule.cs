/*
 * Takes its orientation from the orientation node of the segment it was built with, read through
 * the overridable GetContext.
 */
namespace com.soldetro.common
{
	public abstract class ContextRule : OrientationRule
	{
		private EditableSegment context;

		public virtual EditableSegment GetContext()
		{
			return context;
		}

		public ContextRule(EditableSegment context)
		{
			this.context = context;
		}

		public override Orientation GetOrientation()
		{
			return GetContext().GetOrientationNode();
		}
	}
}
