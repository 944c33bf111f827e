/*
 * Abstract base for layout elements that gives every instance a priority of 1, a weight of 1.0 and
 * a null size until set; subclasses supply the ports, state creation, the Accept method taking a
 * FlowRouter and the owner.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	public abstract class LayoutElement : java.lang.Object
	{
		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public int Priority;

		public double Weight;

		public Vector2D Size;

		public double Spacing;

		public abstract TBox GetStartPort();

		public abstract TBox GetEndPort();

		public abstract RoutedPath CreateState();

		public abstract void Accept(FlowRouter p0);

		public abstract RouteProfile GetOwner();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutElement()
		{
			this.Priority = 1;
			this.Weight = 1.0;
			this.Size = null;
		}
	}
}
