/*
 * Wrapper around one string that gives value semantics. equals, hashCode and compareTo all
 * delegate to the held string, and toString returns it unchanged. The string is set only by the
 * constructors. Instances serialize through Java serialization or through .NET ISerializable,
 * where IKVM's helpers write and read the fields.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using Serializable = java.io.Serializable;

namespace com.soldetro.licensing.util
{
	[System.Serializable]
	public class TSStringID : java.lang.Object, Serializable.__Interface, ISerializable, Comparable
	{
		private string value;
		
		private const long serialVersionUID = 1L;
		
		public virtual string getValue()
		{
			return value;
		}
		
		/// <summary>
		/// Any TSStringID subclass qualifies, so a TSFeatureID and a plain TSStringID with the same
		/// text are equal.
		/// </summary>
		public override bool equals(object obj)
		{
			if ((object)this == obj)
			{
				return true;
			}
			if (!(obj is TSStringID))
			{
				return false;
			}
			return java.lang.String.instancehelper_equals(value, (object)((TSStringID)obj).value);
		}
		
		public TSStringID(string str)
		{
			value = str;
		}
		
		public override int hashCode()
		{
			// Hashing only the string keeps hashCode consistent with equals, so equal IDs collide
			// in hash maps.
			return java.lang.String.instancehelper_hashCode(value);
		}
		
		public sealed override string toString()
		{
			return value;
		}
		
		/// <summary>
		/// A non-TSStringID argument yields 0, so it compares as equal to any ID rather than
		/// throwing.
		/// </summary>
		public virtual int compareTo(object obj)
		{
			int num = 0;
			if (obj is TSStringID)
			{
				TSStringID other = (TSStringID)obj;
				num = java.lang.String.instancehelper_compareTo(getValue(), other.getValue());
			}
			return num;
		}
		
		[HideFromJava]
		public static implicit operator Serializable(TSStringID id)
		{
			Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = id;
			return result;
		}
		
		[IKVM.Attributes.HideFromJava]
		int IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
		
		[SecurityCritical]
		[IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		[IKVM.Attributes.HideFromJava]
		protected TSStringID(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
