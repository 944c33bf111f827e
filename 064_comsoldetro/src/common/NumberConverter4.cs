/*
 * Converts boxed Java Long values to Float and Float values to Long, and rejects any other input
 * type; null passes through as null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
	
	public class NumberConverter4 : ConverterBase2
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumberConverter4()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.common.ConversionException" })]
		public override object Format(object obj)
		{
			if (obj != null)
			{
				java.lang.Class @class = java.lang.Object.instancehelper_getClass(obj);
				// Types are compared by exact class, so only Long and Float objects are accepted.
				if (@class == ClassLiteral<java.lang.Long>.Value)
				{
					return new java.lang.Float(((java.lang.Long) obj).floatValue());
				}
				if (@class == ClassLiteral<java.lang.Float>.Value)
				{
					java.lang.Long @long = new java.lang.Long(((java.lang.Float) obj).longValue());
					float num = new java.lang.Double(NumberConverter2.Truncate(((java.lang.Float) obj).doubleValue())).floatValue();
					// The long taken from the float is compared, as a float, with the truncated
					// float value; a mismatch means the value does not fit a long, and
					// ConversionException is raised.
					if (num != @long.floatValue())
					{
						string text = new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Long value type.").toString();
						throw new ConversionException(text);
					}
					return @long;
				}
				string message = "Conversion is not defined for input class: ";
				java.lang.Class class2 = @class;
				throw new InvalidInputTypeException(message, class2);
			}
			return null;
		}
		
		/// <summary>
		/// Every call throws, because this converter accepts no customization argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.common.ConversionException" })]
		public override object Format(object obj1, object obj2)
		{
			string message = "This converter is not customizable.";
			throw new java.lang.UnsupportedOperationException(message);
		}
	}
}
