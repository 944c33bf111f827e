/*
 * A cell of a doubly linked list that holds one payload plus previous and next links. Subclasses
 * report which list owns the cell. Serialization in both directions goes through the runtime's
 * Java serialization helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.util
{
	[SourceFile(null)]
	[Implements(new string[]
	{
		"java.io.Serializable",
		"java.lang.Cloneable"
	})]
	[System.Serializable]
	public abstract class TSDListCell : Object, Cloneable.__Interface, java.io.Serializable.__Interface, ISerializable
	{
		internal TSDListCell Previous;

		internal TSDListCell Next;

		internal object Payload;

		private const long SerialVersion = 865783090218133660L;

		// Subclasses supply the owner, so a cell can tell which list it belongs to.
		public abstract TSDList getOwnerList();

		public virtual TSDListCell getNext()
		{
			return this.Next;
		}

		public virtual object getObject()
		{
			return this.Payload;
		}

		public virtual TSDListCell getPrevious()
		{
			return this.Previous;
		}

		public virtual void setNext(TSDListCell cell)
		{
			if (this.Next != cell)
			{
				this.Next = cell;
			}
		}

		public virtual void setObject(object obj)
		{
			this.Payload = obj;
		}

		public virtual void setPrevious(TSDListCell cell)
		{
			if (this.Previous != cell)
			{
				this.Previous = cell;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSDListCell(object obj)
		{
			this.Payload = obj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSDListCell(TSDListCell cell)
		{
			this.Payload = cell.getObject();
			this.setNext(cell.getNext());
			this.setPrevious(cell.getPrevious());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// A null payload prints as empty brackets. The buffer is sized for the class name, the
			// payload text and 2 bracket characters.
			string text = ((this.Payload != null) ? Object.instancehelper_toString(this.Payload) : "");
			StringBuffer stringBuffer = new StringBuffer(String.instancehelper_length(base.getClass().getName()) + String.instancehelper_length(text) + 2);
			stringBuffer.append(base.getClass().getName());
			stringBuffer.append('[');
			stringBuffer.append(text);
			stringBuffer.append(']');
			return stringBuffer.toString();
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		// Forwards to the protected virtual method so that subclasses can override how the cell is
		// written.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSDListCell(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
