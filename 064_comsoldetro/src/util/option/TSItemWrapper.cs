/*
 * Serializable triple that binds a value to an option name within a context object. It offers
 * getters, a text dump and IKVM-based serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.util.option
{

	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile(null)]
	public class TSItemWrapper : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private object context;
		private string name;
		private object value;
		private const long serialVersionUID = 2290126995539940806L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSItemWrapper(object context, string name, object value)
		{
			this.context = context;
			this.name = name;
			this.value = value;
		}

		public virtual object getContext()
		{
			return this.context;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual object getValue()
		{
			return this.value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Builds three newline-terminated lines. For example, context G, name width and value
			// 5 give "Context:G", "name:width" and "value:5"; a null context or value is written
			// as "null".
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			buffer.append("Context:");
			buffer.append(this.context);
			buffer.append('\n');
			buffer.append("name:");
			buffer.append(this.name);
			buffer.append('\n');
			buffer.append("value:");
			buffer.append(this.value);
			buffer.append('\n');
			return buffer.toString();
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			// Delegates to IKVM's Java serialization for all three fields, including the untyped
			// context and value; the protected constructor restores them with readObject.
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			this.GetObjectData(info, streamingContext);
		}

		[HideFromJava]
		protected TSItemWrapper(SerializationInfo info, StreamingContext streamingContext)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}
	}

}
