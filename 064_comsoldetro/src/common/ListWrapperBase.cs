/*
 * Abstract java.util.List that forwards nearly every list operation to an inner list, Items, which
 * the subclass supplies through CreateList. On top of plain forwarding it adds capacity control
 * for ArrayList, Vector or ICapacityList inner lists, bulk loading from arrays, an Enumeration
 * view and a read-only view. It also routes .NET serialization through the IKVM serialization
 * helpers. Equality compares the inner list with the other object, and toString prints the inner
 * list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.runtime;
using IKVM.Attributes;

namespace com.soldetro.common {
	
	
	[Implements(new string[] { "com.soldetro.common.ICapacityList" })]
	[Serializable]
	[SourceFile(null)]
	public abstract class ListWrapperBase : global::java.lang.Object, IObjectList, global::java.util.List, global::java.util.Collection, ICapacityList, global::java.lang.Cloneable.__Interface, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable, global::java.lang.Iterable, global::System.Collections.IEnumerable {
		
		// Read once when the type initializes, from the debug-level check in TSSystem.
		protected internal static bool DebugEnabled;
		protected internal const int InitialCapacity = 10;
		private const long SerialVersionUid = 1;
		protected internal global::java.util.List Items;
		
		// Builds the inner list for a requested starting capacity. It is called from the base
		// constructor before the subclass constructor body runs, so it cannot rely on fields the
		// subclass sets there.
		protected internal abstract global::java.util.List CreateList(int i);
		[Throws(new string[] { "java.lang.CloneNotSupportedException" })]
		public abstract override object clone();
		// Empty; calling it forces this type's static constructor, and so the setting of
		// DebugEnabled, to run first.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void StaticInit() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ListWrapperBase(int i)
		{
			this.Items = CreateList(i);
		}
		
		// Appends each array element in order after growing capacity once for the whole batch. A
		// null array adds nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddArray(object[] objarr) {
			if (objarr != null) {
				ensureCapacity(size() + objarr.Length);
				
				int i = 0;
				while (true) {
					if (i >= objarr.Length)
						break;
					this.Items.add(objarr[i]);
					i++;
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool addAll(global::java.util.Collection collection)
		{
			return this.Items.addAll(collection);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clear()
		{
			this.Items.clear();
		}
		
		// Grows capacity ahead only when the inner list is an ArrayList, a Vector or an
		// ICapacityList; for any other list type the call does nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ensureCapacity(int i) {
			if (this.Items is global::java.util.ArrayList) {
				((global::java.util.ArrayList) this.Items).ensureCapacity(i);
			} else if (this.Items is global::java.util.Vector) {
				((global::java.util.Vector) this.Items).ensureCapacity(i);
			} else if (this.Items is ICapacityList) {
				((ICapacityList) this.Items).ensureCapacity(i);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int size() {
			return this.Items.size();
		}
		
		// Leaves Items null, so a subclass using this constructor has to assign Items itself
		// before the list is used.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ListWrapperBase() {
		}
		
		// Sizes the inner list to the collection's count, or 0 for null, then copies the
		// collection in.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ListWrapperBase(global::java.util.Collection c) : this((c == null) ? 0 : c.size()) {
			this.addAll(c);
		}
		// Lets a wrapper be passed where the Java Serializable type is expected; the Cloneable
		// operator below does the same for Cloneable.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(ListWrapperBase g) {
			global::java.io.Serializable __dummyCast;
			__dummyCast.__n419d09ce27d40ccf8a2fb2a7 = g;
			return __dummyCast;
		}
		[HideFromJava]
		public static implicit operator global::java.lang.Cloneable(ListWrapperBase g) {
			global::java.lang.Cloneable __dummyCast;
			__dummyCast.__n419d09ce27d40ccf8a2fb2a7 = g;
			return __dummyCast;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void add(int i, object obj)
		{
			this.Items.add(i, obj);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool add(object obj)
		{
			return this.Items.add(obj);
		}
		// Lets C# foreach walk the list through iterator(), so a subclass that overrides iterator
		// also changes what foreach sees.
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
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool addAll(int i, global::java.util.Collection c)
		{
			return this.Items.addAll(i, c);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int indexOf(object obj)
		{
			return this.Items.indexOf(obj);
		}

		// Writes the object through the IKVM Java serialization helper; the serialization
		// constructor further down reads it back the same way.
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1) {
			this.GetObjectData(p0, p1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty() {
			return this.Items.isEmpty();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.Iterator iterator() {
			return this.Items.iterator();
		}
		[HideFromJava]
		protected ListWrapperBase(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
			ikvm.@internal.Serialization.readObject(this, info);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object remove(int i) {
			return this.Items.remove(i);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool remove(object obj) {
			return this.Items.remove(obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool removeAll(global::java.util.Collection c)
		{
			return this.Items.removeAll(c);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool retainAll(global::java.util.Collection c)
		{
			return this.Items.retainAll(c);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object set(int i, object obj) {
			return this.Items.set(i, obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return global::java.lang.Object.instancehelper_toString(this.Items);
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int lastIndexOf(object obj)
		{
			return this.Items.lastIndexOf(obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.ListIterator listIterator() {
			return this.Items.listIterator();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.ListIterator listIterator(int i) {
			return this.Items.listIterator(i);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List subList(int i1, int i2) {
			return this.Items.subList(i1, i2);
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object[] toArray()
		{
			return this.Items.toArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object[] toArray(object[] objarr)
		{
			return this.Items.toArray(objarr);
		}
		
		// Only ArrayList and Vector inner lists are trimmed; unlike ensureCapacity, an
		// ICapacityList inner list is left alone.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trimToSize() {
			if (this.Items is global::java.util.ArrayList) {
				((global::java.util.ArrayList) this.Items).trimToSize();
			} else if (this.Items is global::java.util.Vector) {
				((global::java.util.Vector) this.Items).trimToSize();
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(object obj)
		{
			return this.Items.contains(obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsAll(global::java.util.Collection c)
		{
			return this.Items.containsAll(c);
		}
		
		// The same instance is equal at once. Otherwise the inner list decides, so a wrapper can
		// equal a plain list holding the same elements in the same order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (obj == this) {
				return true;
			} else {
				return global::java.lang.Object.instancehelper_equals(this.Items, obj);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object get(int i) {
			return this.Items.get(i);
		}
		
		// Returns an Enumeration over the inner list for callers that use the older Enumeration
		// style.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.Enumeration elements() {
			return new IteratorEnumeration(this.Items);
		}
		
		// On a random-access inner list with the same length as the array, elements are
		// overwritten in place; for example, size 3 and a 3-element array give three set calls.
		// Any other length, or a list without random access, is cleared and refilled through
		// AddArray. A null array on a list without random access therefore just empties it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assignFromArray(object[] objarr) {
			if (this.Items is global::java.util.RandomAccess) {
				if (this.size() == objarr.Length) {
					
					int i = 0;
					while (true) {
						if (i >= objarr.Length)
							break;
						this.Items.set(i, objarr[i]);
						i++;
					}
				} else {
					this.clear();
					this.AddArray(objarr);
				}
			} else {
				this.clear();
				this.AddArray(objarr);
			}
		}

		// Read-only view of the inner list; later changes made through this wrapper show through
		// it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List unmodifiableList()
		{
			return global::java.util.Collections.unmodifiableList(this.Items);
		}
		
		static ListWrapperBase() {
			DebugEnabled = global::com.soldetro.util.TSSystem.isDebugLevelOn(3);
		}
	}
}
