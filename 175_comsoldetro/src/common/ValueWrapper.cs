/*
 * Wraps a ValuedNode fixed at construction and forwards GetValue to it; there is no setter, and a
 * null node makes GetValue throw NullReferenceException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ValueWrapper : java.lang.Object
	{
		private ValuedNode wrapped;

		public virtual ValuedNode GetWrapped()
		{
			return wrapped;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ValueWrapper(ValuedNode node)
		{
			wrapped = node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetValue()
		{
			return wrapped.GetValue();
		}
	}
}
