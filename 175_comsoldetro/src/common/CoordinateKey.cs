/*
 * Wraps a double so arrays of keys can be sorted and binary-searched through Java's Comparable.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common {

	public class CoordinateKey : java.lang.Object, java.lang.Comparable {
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CoordinateKey(double coordinate) {
			value = (double)coordinate;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(object obj) {
			// Boxing both values as java.lang.Double orders -0.0 before 0.0 and puts NaN after
			// every other value.
			java.lang.Double first = new java.lang.Double(value);
			java.lang.Double second = new java.lang.Double(
				(
					(CoordinateKey)obj
				)
				.value
			);
			return first.compareTo(second);
		}

		[HideFromJava]
		int System.IComparable.CompareTo(object obj) {
			return compareTo(obj);
		}

		internal double value;
	}
}
