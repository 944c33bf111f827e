/*
 * Implements a list iterator over a TSDList by walking its linked cells directly. The cursor sits
 * between previousCell and nextCell, with cursorIndex counting the elements before it, and
 * lastReturnedCell marks the cell that remove and set act on. The list's change count is captured
 * at creation and compared by most operations. The iterator's own add and remove raise its
 * expected count, so they do not trip that check. A null list is replaced by one shared empty
 * list.
 */
using ikvm.@internal;
using IKVM.Attributes;

using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.util
{
	[Implements(new string[]
	{
		"java.util.ListIterator"
	})]
	[SourceFile(null)]
	public class TSDListIterator : java.lang.Object, java.util.Iterator, java.util.ListIterator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ResetStatics()
		{
		}

		// Index 0 takes a short path from the first cell and leaves previousCell null. Any other
		// index goes through InitializeCursor, which checks the range.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDListIterator(TSDList tsdl, int i)
		{
			if (tsdl != null)
			{
				if (i == 0)
				{
					this.list = tsdl;
					this.expectedChangeCount = tsdl.changeCount();
					this.nextCell = this.list.firstCell();
					return;
				}
				this.InitializeCursor(tsdl, i);
			} 
			else {
				this.InitializeCursor(com.soldetro.util.TSDListIterator.emptyList, 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNext()
		{
			this.CheckConcurrentModification();
			return this.cursorIndex < this.list.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object next()
		{
			// Throws once the cursor is past the last element.
			if (this.cursorIndex >= this.list.size())
			{
				throw new java.util.NoSuchElementException();
			} 
			// Moving forward, the old next cell becomes both previousCell and the cell that remove
			// or set will act on.
			this.previousCell = this.nextCell;
			this.nextCell = this.nextCell.getNext();
			this.cursorIndex++;
			this.lastReturnedCell = this.previousCell;
			return this.lastReturnedCell.getObject();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CheckConcurrentModification()
		{
			if (this.expectedChangeCount != this.list.changeCount())
			{
				throw new java.util.ConcurrentModificationException("Concurrent Modification Exception");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasPrevious()
		{
			this.CheckConcurrentModification();
			return this.cursorIndex > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void InitializeCursor(TSDList tsdl, int i)
		{
			this.list = tsdl;
			if (tsdl == null)
			{
				this.list = com.soldetro.util.TSDListIterator.emptyList;
				this.cursorIndex = 0;
			} 
			else {
				// Valid positions are 0 through size inclusive. Example: for three elements, index
				// 3 leaves nextCell null with previousCell on the last cell, while index 4 throws
				// with the message "4".
				if (i < 0 || i > tsdl.size())
				{
					throw new java.lang.IndexOutOfBoundsException(java.lang.Integer.toString(i));
				} 
				this.cursorIndex = i;
				if (this.cursorIndex == tsdl.size())
				{
					this.nextCell = null;
					this.previousCell = tsdl.lastCell();
				} 
				else if (i == 0)
				{
					this.nextCell = this.list.firstCell();
					this.previousCell = null;
				} 
				else {
					// For a middle index, the cell at that position becomes nextCell and its
					// predecessor becomes previousCell.
					this.nextCell = this.list.cellInPosition(i);
					this.previousCell = this.nextCell.getPrevious();
				}
				this.expectedChangeCount = tsdl.changeCount();
			}
			// With lastReturnedCell cleared, remove or set before a next or previous call throws
			// IllegalStateException.
			this.lastReturnedCell = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDListIterator() : this(null, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDListIterator(TSDList tsdl) : this(tsdl, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object previous()
		{
			this.CheckConcurrentModification();
			if (!this.hasPrevious())
			{
				throw new java.util.NoSuchElementException();
			} 
			// Moving backward, the returned cell becomes nextCell, so a following next() returns
			// it again.
			this.nextCell = this.previousCell;
			this.previousCell = this.previousCell.getPrevious();
			this.cursorIndex--;
			this.lastReturnedCell = this.nextCell;
			return this.lastReturnedCell.getObject();
		}

		public virtual int nextIndex()
		{
			return this.cursorIndex;
		}

		public virtual int previousIndex()
		{
			return this.cursorIndex - 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void add(object obj)
		{
			this.CheckConcurrentModification();
			// The object is inserted after previousCell and the new cell becomes nextCell.
			// lastReturnedCell is cleared, so remove or set must follow a fresh next or previous.
			this.nextCell = this.list.insertObject(this.previousCell, obj);
			this.expectedChangeCount += 1L;
			this.lastReturnedCell = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remove()
		{
			this.CheckConcurrentModification();
			if (this.lastReturnedCell == null)
			{
				throw new java.lang.IllegalStateException(com.soldetro.util.TSDListIterator.MissingCallMessage);
			} 
			// After previous(), the removed cell is nextCell, so nextCell moves to its successor
			// and the index stays. After next(), it is previousCell, so previousCell steps back
			// and the index drops by one. Example: over [a, b, c], next() returns a at index 1,
			// and remove() leaves [b, c] with index 0, previousCell null and nextCell b.
			if (this.lastReturnedCell == this.nextCell)
			{
				this.nextCell = this.nextCell.getNext();
			} 
			else {
				this.previousCell = this.previousCell.getPrevious();
				this.cursorIndex--;
			}
			this.list.removeCell(this.lastReturnedCell);
			// Accounts for this iterator's own removal, so later checks compare against the list
			// as it is after the removal.
			this.expectedChangeCount += 1L;
			this.lastReturnedCell = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void set(object obj)
		{
			this.CheckConcurrentModification();
			if (this.lastReturnedCell == null)
			{
				throw new java.lang.IllegalStateException(com.soldetro.util.TSDListIterator.MissingCallMessage);
			} 
			// Replaces the object in place; no cell is added or removed, so the expected count is
			// left unchanged.
			this.lastReturnedCell.setObject(obj);
		}
		
		static TSDListIterator()
		{
			// Built once and shared by every iterator created over a null list.
			com.soldetro.util.TSDListIterator.emptyList = new com.soldetro.util.TSDList();
		}

		internal long expectedChangeCount;

		internal TSDList list;

		internal TSDListCell nextCell;

		internal TSDListCell previousCell;

		internal TSDListCell lastReturnedCell;

		internal int cursorIndex;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static TSDList emptyList;

		// Text of the IllegalStateException thrown by remove and set when lastReturnedCell is
		// null.
		internal const string MissingCallMessage = "No next() or previous() calls were made after the iterator initialization or remove() operations";
	}
}
