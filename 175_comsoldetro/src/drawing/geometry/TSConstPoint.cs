/*
 * A two-dimensional point of double coordinates, with Euclidean distance and squared-distance
 * helpers, exact equality, cloning and signed two-decimal text output. The instance overloads that
 * take a point read its coordinates and pass them to the coordinate overloads. The static
 * overloads work on raw coordinates or on two points. toString relies on a formatter shared by all
 * instances and built once in the static constructor. Serialization writes and reads the object's
 * fields through the library helpers.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using java.io;
using java.lang;
using java.text;
using java.util;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace com.soldetro.drawing.geometry
{
	[Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
	[Serializable]
	[SourceFile(null)]
	public class TSConstPoint : java.lang.Object, ISerializable, Serializable.__Interface, Cloneable.__Interface
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void NoOp() { }

		// Pattern "+0.00;-0.00" always prints a sign and two decimals, e.g. -0.5 becomes "-0.50".
		internal static NumberFormat Formatter;
		internal double X;
		internal double Y;
		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstPoint(double x, double y)
		{
			X = x;
			Y = y;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distance(TSConstPoint tscp)
		{
			// tscp is dereferenced without a null check.
			return distance(tscp.getX(), tscp.getY());
		}

		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (obj is TSConstPoint)
			{
				TSConstPoint other = (TSConstPoint)obj;
				// Exact double comparison, so a point with a NaN coordinate equals only itself,
				// through the reference check.
				return other.X == X && other.Y == Y;
			}
			return false;
		}

		public double getX()
		{
			return X;
		}

		public double getY()
		{
			return Y;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double distance(double x1, double y1, double x2, double y2)
		{
			// For example, (0,0) and (3,4) give a squared distance of 25, and its root is 5.
			return java.lang.Math.sqrt(distanceSquared(x1, y1, x2, y2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstPoint(TSConstPoint tscp)
		{
			// A null source leaves both coordinates at their default of 0.0.
			if (tscp != null)
			{
				X = tscp.getX();
				Y = tscp.getY();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distanceSquared(TSConstPoint tscp)
		{
			if (tscp != null)
			{
				return distanceSquared(tscp.getX(), tscp.getY());
			}
			// A null argument yields 0.0 here, while the static two-point overload yields NaN.
			return 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			try
			{
				return base.clone();
			}
			catch (CloneNotSupportedException e)
			{
				string message = Throwable.instancehelper_getMessage(e);
				// Rethrows as an InternalError that keeps the original message.
				throw new InternalError(message);
			}
		}

		public virtual double distanceSquared(double x, double y)
		{
			double dx = X - x;
			double dy = Y - y;
			return dx * dx + dy * dy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstPoint()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distance(double x, double y)
		{
			double dx = X - x;
			double dy = Y - y;
			return java.lang.Math.sqrt(dx * dx + dy * dy);
		}

		public static double distanceSquared(double x1, double y1, double x2, double y2)
		{
			double dx = x1 - x2;
			double dy = y1 - y2;
			return dx * dx + dy * dy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double distanceSquared(TSConstPoint tscp1, TSConstPoint tscp2)
		{
			if (tscp1 != null && tscp2 != null)
			{
				return tscp1.distanceSquared(tscp2);
			}
			// NaN if either point is null.
			return double.NaN;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// For example, (1.5, -2) prints as "+1.50 -2.00".
			return new java.lang.StringBuilder().append(Formatter.format(getX())).append(" ").append(Formatter.format(getY()))
				.toString();
		}

		static TSConstPoint()
		{
			Formatter = new DecimalFormat("+0.00;-0.00");
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Pairs with the protected serialization constructor, which reads these fields back.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSConstPoint(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
