/*
 * Stores a spacing made of a constant amount plus a percentage of some size, and evaluates it with
 * getCombinedSpacing. The values are set only through the constructors and read through the
 * getters. Instances are compared by both values, cloned shallowly, and printed with the constant
 * in signed three-decimal form. Serialization writes and reads the whole object through the
 * runtime serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com;
using com.soldetro;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing.geometry.shared;
using com.soldetro.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro
{
	namespace drawing
	{
		namespace geometry
		{
			[Implements(new string[] {"java.io.Serializable", "java.lang.Cloneable"})]
			[Serializable]
			[SourceFile(null)]
			public class TSConstSpacing : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface, global::System.Runtime.Serialization.ISerializable
			{
				// One formatter is shared by every instance and built in the static constructor;
				// toString uses it only for the constant part.
				[Modifiers(Modifiers.Static | Modifiers.Final)]
				internal static global::java.text.NumberFormat SpacingFormat;

				// Absolute spacing, added unchanged to every combined result; it is zero after the
				// parameterless constructor.
				internal double ConstantSpacing;

				// Percentage of the size passed to getCombinedSpacing, so 100 means the full size;
				// it is zero after the parameterless constructor.
				internal double ProportionalSpacing;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[SpecialName]
				public static void InitializeType()
				{
				}

				public double getConstantSpacing()
				{
					{
						return ConstantSpacing;
					}
				}

				public virtual double getProportionalSpacing()
				{
					{
						return ProportionalSpacing;
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSConstSpacing(TSConstSpacing tscs)
				{
					// Copies through the getters rather than the fields, so a subclass that
					// overrides getProportionalSpacing passes its own value into the copy; a null
					// argument throws.
					ConstantSpacing = (double)tscs.getConstantSpacing();
					ProportionalSpacing = (double)tscs.getProportionalSpacing();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSConstSpacing(double d1, double d2)
				{
					ConstantSpacing = (double)d1;
					ProportionalSpacing = (double)d2;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSConstSpacing()
				{
				}

				// Constant part plus the proportional part, a percentage as toString shows it, of the
				// size, so constant 2 and proportional 50 give 2 + 10 * 50 / 100 = 7 for size 10.
				[MethodImpl(MethodImplOptions.NoInlining)]
				public double getCombinedSpacing(double d)
				{
					double combinedSpacing = (double)(getConstantSpacing() + (double)d * getProportionalSpacing() / 100.0);
					return combinedSpacing;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override object clone()
				{
					try
					{
						return base.clone();
					}
					catch (global::java.lang.CloneNotSupportedException e)
					{
						// The class declares Cloneable, so this catch only covers an unexpected
						// failure, which it turns into an InternalError with the same message.
						throw new global::java.lang.InternalError(global::java.lang.Throwable.instancehelper_getMessage(e));
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override bool equals(object obj)
				{
					int result = 0;
					if (obj is TSConstSpacing)
					{
						TSConstSpacing other = (TSConstSpacing)obj;
						// Both parts must match exactly as doubles; any other type, null included,
						// gives false.
						result = ((other.getConstantSpacing() != getConstantSpacing() || other.getProportionalSpacing() != getProportionalSpacing()) ? 0 : 1);
					}
					return result != 0;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override int hashCode()
				{
					long constantBits = global::java.lang.Double.doubleToLongBits(ConstantSpacing);
					long proportionalBits = global::java.lang.Double.doubleToLongBits(ProportionalSpacing);
					// Folds the 64 bits into 32 by XOR of the high and low halves, so bits
					// 0x0000000100000002 give 1 ^ 2 = 3.
					int constantHash = (int)(constantBits ^ (long)((ulong)constantBits >> 32));
					int proportionalHash = (int)(proportionalBits ^ (long)((ulong)proportionalBits >> 32));
					// The unsigned shift keeps only the upper 16 bits of the proportional hash, so
					// proportional values that differ only in the lower bits add the same amount.
					return constantHash ^ (int)((uint)proportionalHash >> 16);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override string toString()
				{
					// Constant 2 and proportional 50 print as "+2.000: 50.0%"; only the constant
					// goes through the formatter.
					return new global::java.lang.StringBuilder().append(TSConstSpacing.SpacingFormat.format(ConstantSpacing)).append(": ").append(ProportionalSpacing)
						.append("%")
						.toString();
				}

				static TSConstSpacing()
				{
					// The pattern before the semicolon is for positive values and the one after is
					// for negative values, so the output always has a sign and three decimals,
					// e.g. -1.5 becomes -1.500.
					TSConstSpacing.SpacingFormat = new global::java.text.DecimalFormat("+0.000;-0.000");
				}

				[HideFromJava]
				[SecurityCritical]
				protected virtual void GetObjectData(SerializationInfo value0, StreamingContext value1)
				{
					global::ikvm.@internal.Serialization.writeObject(this, value0);
				}

				// Forwards to the protected virtual method so that subclasses can change what gets
				// written.
				void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
				{
					GetObjectData(p0, p1);
				}

				[HideFromJava]
				protected TSConstSpacing(SerializationInfo value0, StreamingContext value1)
				{
					global::ikvm.@internal.Serialization.readObject(this, value0);
				}
			}
		}
	}
}
