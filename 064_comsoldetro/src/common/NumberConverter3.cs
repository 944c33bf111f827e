using System;
using IKVM.Attributes;
using ikvm.runtime;

namespace com.soldetro.common
{
	
	
	// This class provides methods for converting between Integer and Float value types.
	public class NumberConverter3:ConverterBase2
	{
		// Converts an Integer into a Float, or a Float into an Integer.
		// @param obj The object to convert
		// @return The converted value, or null if obj is null
		// @throws ConversionException Thrown if a Float value is out of the Integer range.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"com.soldetro.common.ConversionException"})]
		public override System.Object  Format(System.Object obj)
		{
			if (obj != null)
			{
                java.lang.Class inputClass = java.lang.Object.instancehelper_getClass(obj);
				// Only the exact classes Integer and Float match; subclasses and other number
				// types fail.
				if ((System.Object) inputClass == (System.Object) ikvm.runtime.Util.getClassFromTypeHandle(typeof(java.lang.Integer).TypeHandle))
				{
					// Large integers can lose precision as a float; that is not checked.
					return new java.lang.Float(((java.lang.Integer) obj).floatValue());
				}
				else if ((System.Object) inputClass == (System.Object) ikvm.runtime.Util.getClassFromTypeHandle(typeof(java.lang.Float).TypeHandle))
				{
					// intValue truncates toward zero and clamps at the Integer bounds, so a float
					// past the range comes back as the bound.
					java.lang.Integer result = new java.lang.Integer(((java.lang.Float) obj).intValue());
					float truncated = new java.lang.Double(NumberConverter2.Truncate(((java.lang.Float) obj).doubleValue())).floatValue();
					// If the truncated value differs from the clamped integer, the float was
					// outside the Integer range and the conversion fails. For example 3.7f gives 3
					// on both sides and passes, while 3e10f gives Integer.MAX_VALUE and fails.
					if (truncated != result.floatValue())
					{
						System.String rangeMessage = new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Integer value type.").toString();
						throw new ConversionException(rangeMessage);
					}
					return result;
				}
				else
				{
                    System.String message = "Conversion is not defined for input class: ";
                    java.lang.Class classInstance = inputClass;
					throw new InvalidInputTypeException(message, classInstance);
				}
			}
			
			// A null input gives null and throws no exception.
			return null;
		}
		
		// Default constructor.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NumberConverter3()
		{
		}
		
		// This class self-manages conversion logic, customization is not necessary.
		// @throws UnsupportedOperationException Exception always thrown when this convert method is called.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"com.soldetro.common.ConversionException"})]
		public override System.Object  Format(System.Object obj1, System.Object obj2)
		{
			System.String s = "This converter is not customizable.";
			// This overload always throws, whatever its arguments.
			throw new java.lang.UnsupportedOperationException(s);
		}
	}
}
