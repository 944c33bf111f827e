/*
 * Base for cloneable algorithm data objects. toString prints the runtime class name, then the data
 * name from the overridable GetDataName between braces, each on its own line. Subclasses override
 * GetDataName and ReleaseResources. The implicit operator lets an instance be passed where the
 * IKVM Cloneable wrapper type is expected.
 */
using System;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.common
{
	public abstract class AlgorithmData : java.lang.Object, Cloneable.__Interface
	{
		protected internal virtual string GetDataName()
		{
			return "TSAlgorithmData";
		}
		
		protected internal AlgorithmData()
		{
		}
		
		public override string toString()
		{
			string dataName = GetDataName();
			string className = getClass().getName();
			StringBuffer.__n3f1040d18b54b1c2cd1e4b5e();
			// Capacity is both names, three separators and the two braces: class name "Foo" (3),
			// data name "TSAlgorithmData" (15) and a one-char eol give 3 + 15 + 3 + 2 = 23.
			StringBuffer buffer = new StringBuffer(java.lang.String.instancehelper_length(dataName) + java.lang.String.instancehelper_length(className) + java.lang.String.instancehelper_length(TSSystem.eol) * 3 + 2);
			buffer.append(className);
			buffer.append(TSSystem.eol);
			buffer.append('{');
			buffer.append(TSSystem.eol);
			buffer.append(dataName);
			buffer.append(TSSystem.eol);
			buffer.append('}');
			return buffer.toString();
		}
		
		[IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		protected internal virtual void ReleaseResources()
		{
		}
		
		[HideFromJava]
		public static implicit operator Cloneable(AlgorithmData data)
		{
			Cloneable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = data;
			return result;
		}
	}
}
