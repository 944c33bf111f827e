/*
 * Abstract list wrapper whose inner list is treated as random access. It reloads from arrays by
 * overwriting slots in place, and it iterates by index with ListItemIterator instead of the inner
 * list's own iterator. Its constructors pass straight through to ListWrapperBase. Its static
 * constructor calls ListWrapperBase.StaticInit so the base type is initialized first.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.runtime;
using IKVM.Attributes;

namespace com.soldetro.common {

	[ImplementsAttribute(new string[] { "com.soldetro.common.IIndexedCollection" })]
	[Serializable]
	[SourceFile(null)]
	public abstract class RandomAccessListBase : ListWrapperBase, IObjectList, global::java.util.List, global::java.util.Collection, ICapacityList, IIndexedCollection, global::java.lang.Cloneable.__Interface, global::java.io.Serializable.__Interface, global::java.lang.Iterable, global::java.util.RandomAccess, global::System.Collections.IEnumerable {

		private const long SerialVersionUid = 1;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void InitializeTypes() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal RandomAccessListBase() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal RandomAccessListBase(global::java.util.Collection c) : base(c) {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal RandomAccessListBase(int i) : base(i) {
		}
		
		// Clears first only when the list is longer than the array, so no stale tail survives.
		// With size 2 and 3 elements there are two sets and one add. With size 5 and 3 elements
		// the list is cleared and gets three adds. Equal sizes give only sets.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void assignFromArray(object[] objarr)
		{
			if (this.size() > objarr.Length) {
				this.clear();
			}
			this.ensureCapacity(objarr.Length);

			int i = 0;
			while (true) {
				if (i >= objarr.Length) {
					break;
				}
				// Existing slots are overwritten with set; slots past the current end are
				// appended with add.
				if (i < this.Items.size()) {
					this.Items.set(i, objarr[i]);
				} else {
					this.Items.add(objarr[i]);
				}
				i++;
			}
		}
		
		// Index-based iteration whose remove steps the index back, so removing while iterating
		// does not skip the next element.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.util.Iterator iterator() {
			return new ListItemIterator(this.Items);
		}
		[HideFromJava]
		static RandomAccessListBase() {
			ListWrapperBase.StaticInit();
		}
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(RandomAccessListBase g) {
			global::java.io.Serializable __dummyCast;
			__dummyCast.__n419d09ce27d40ccf8a2fb2a7 = g;
			return __dummyCast;
		}
		[HideFromJava]
		public static implicit operator global::java.lang.Cloneable(RandomAccessListBase g) {
			global::java.lang.Cloneable __dummyCast;
			__dummyCast.__n419d09ce27d40ccf8a2fb2a7 = g;
			return __dummyCast;
		}
		[SpecialName]
		[HideFromJava]
		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
			return new ikvm.lang.IterableEnumerator(this);
		}

		[HideFromJava]
		int global::java.util.List.hashCode() {
			return global::java.lang.Object.instancehelper_hashCode(this);
		}
		[HideFromJava]
		int global::java.util.Collection.hashCode() {
			return global::java.lang.Object.instancehelper_hashCode(this);
		}
		[HideFromJava]
		protected RandomAccessListBase(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
}
