/*
 * Index-based iterator over a java.util.List that can remove the element last returned.
 * CurrentIndex is the position last returned and LastIndex the final position. LastIndex is -2 for
 * a null or empty list, so hasNext starts false.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.runtime;
using IKVM.Attributes;

namespace com.soldetro.common {

	[ImplementsAttribute(new string[] { "java.util.Iterator" })]
	[SourceFile(null)]
	public class ListItemIterator : global::java.lang.Object, global::java.util.Iterator {

		protected internal global::java.util.List Source;
		protected internal int CurrentIndex;
		protected internal int LastIndex;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListItemIterator(global::java.util.List l) {
			Source = l;
			LastIndex = ((Source == null) || Source.isEmpty()) ? -2 : (Source.size() - 1);
			CurrentIndex = -1;
		}
		
		public virtual bool hasNext() {
			return CurrentIndex < LastIndex;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object next() {
			int i = this.CurrentIndex + 1;
			this.CurrentIndex = i;
			return this.Source.get(i);
		}

		// After a removal the index steps back, so next returns the element that shifted into the
		// freed slot. Before any next call it removes the first element instead. LastIndex is then
		// recomputed from the new size.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remove() {
			if (CurrentIndex >= 0) {
				this.Source.remove(CurrentIndex);
				CurrentIndex--;
			} else if (LastIndex >= 0) {
				this.Source.remove(0);
				CurrentIndex = -1;
			}
			LastIndex = this.Source.isEmpty() ? -2 : (this.Source.size() - 1);
		}
	}
}
