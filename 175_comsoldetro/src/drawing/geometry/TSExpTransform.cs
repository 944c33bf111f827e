/*
 * Represents a per-axis scale and offset map, x' = x * ScaleX + OffsetX and likewise for y, with
 * forward and inverse forms for coordinates, points, rectangles and sizes. Point and rectangle
 * methods write into a caller-supplied result, while getTransformedRect and the static compose
 * return new objects. Inverse methods return NaN when the scale on that axis is zero, and size
 * methods use the absolute scale, so a negative scale mirrors positions but never yields a
 * negative width or height. Instances are cloneable and serializable through IKVM's Serialization
 * helpers, and equality is exact on all four doubles.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;

namespace com.soldetro.drawing.geometry
{
	[SourceFile(null)]
	[System.Serializable]
	[ImplementsAttribute(new string[] {
		"java.io.Serializable",
		"java.lang.Cloneable"
	})]
	public class TSExpTransform : java.lang.Object, ISerializable, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
	{
		private const long serialVersionUID = 1L;

		internal double ScaleX;

		internal double ScaleY;

		internal double OffsetX;

		internal double OffsetY;

		[ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static TSExpTransform defaultTransform = new TSExpTransform();

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Hands .NET serialization to IKVM's Serialization helper; the protected constructor
			// below reads the state back with readObject.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSExpTransform(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSExpTransform()
		{
			// Offsets keep their default 0, so a new instance is the identity: transformX(7)
			// returns 7 and isDefaultTransform returns true.
			ScaleX = 1.0;
			ScaleY = 1.0;
		}

		public virtual void shiftX(double d)
		{
			// Adds to the offset without scaling it, which moves every transformed coordinate by d
			// after scaling.
			this.OffsetX = this.OffsetX + (double)d;
		}

		public virtual void shiftY(double d)
		{
			this.OffsetY = this.OffsetY + (double)d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			try
			{
				// Object.clone copies the four double fields, so the copy and the source change
				// independently.
				return base.clone();
			}
			catch (java.lang.CloneNotSupportedException cloneNotSupportedException)
			{
				// The class implements Cloneable, so the checked exception is rethrown as an
				// InternalError instead of being declared.
				throw new java.lang.InternalError(java.lang.Throwable.instancehelper_getMessage(cloneNotSupportedException));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void compose(TSExpTransform other)
		{
			// Scales multiply and this offset is scaled by the other scale before adding. For example,
			// (scale 2, offset 10) composed with (scale 3, offset 5) gives scale 6 and offset 35,
			// the result of applying this map and then the other one, as getLocalToAnchorGraphTransform
			// composes from the innermost graph outwards.
			this.setOffsetX(this.OffsetX * other.ScaleX + other.OffsetX);
			this.setOffsetY(this.OffsetY * other.ScaleY + other.OffsetY);
			this.setScaleX(this.ScaleX * other.ScaleX);
			this.setScaleY(this.ScaleY * other.ScaleY);
		}

		public virtual void copy(object obj)
		{
			TSExpTransform other = (TSExpTransform)obj;
			this.ScaleX = (double)other.ScaleX;
			this.ScaleY = (double)other.ScaleY;
			this.OffsetX = (double)other.OffsetX;
			this.OffsetY = (double)other.OffsetY;
		}

		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (obj is TSExpTransform)
			{
				TSExpTransform other = (TSExpTransform)obj;
				// All four fields are compared with exact double equality, so 1.0 and 1.0000001
				// differ; a NaN field makes a distinct instance unequal even to an identical copy.
				return ((other.ScaleX != this.ScaleX || other.ScaleY != this.ScaleY || other.OffsetX != this.OffsetX ? false : other.OffsetY == this.OffsetY) ? true : false);
			}
			return false;
		}

		public double getOffsetX()
		{
			return this.OffsetX;
		}

		public double getOffsetY()
		{
			return this.OffsetY;
		}

		public double getScaleX()
		{
			return this.ScaleX;
		}

		public double getScaleY()
		{
			return this.ScaleY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void inverseTransformPoint(TSConstPoint point, TSPoint result)
		{
			result.X = ((double)this.inverseTransformX((double)point.X));
			result.Y = ((double)this.inverseTransformY((double)point.Y));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void inverseTransformRect(TSConstRect rect, TSRect result)
		{
			result.setBounds(this.inverseTransformX((double)rect.Left), this.inverseTransformY((double)rect.Bottom), this.inverseTransformX((double)rect.Right), this.inverseTransformY((double)rect.Top));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void inverseTransformSize(TSConstSize size, TSSize result)
		{
			result.setSize(this.inverseTransformWidth((double)size.getWidth()), this.inverseTransformHeight((double)size.getHeight()));
		}

		public virtual double inverseTransformX(double d)
		{
			// A zero scale maps every x to OffsetX, so there is no inverse and NaN is returned
			// rather than dividing.
			if (this.ScaleX == 0)
			{
				return double.NaN;
			}
			// Undoes transformX: with ScaleX 2 and OffsetX 10, 30 becomes (30 - 10) / 2 = 10.
			return (d - this.OffsetX) / this.ScaleX;
		}

		public virtual double inverseTransformY(double d)
		{
			if (this.ScaleY == 0)
			{
				return double.NaN;
			}
			return (d - this.OffsetY) / this.ScaleY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isDefaultTransform()
		{
			// True only when both scales are exactly 1 and both offsets exactly 0.
			return TSExpTransform.defaultTransform.equals(this);
		}

		public virtual void setOffsetX(double d)
		{
			if (this.OffsetX != (double)d)
			{
				this.OffsetX = (double)(double)d;
			}
		}

		public virtual void setOffsetY(double d)
		{
			if (this.OffsetY != (double)d)
			{
				this.OffsetY = (double)(double)d;
			}
		}

		public virtual void setScaleX(double d)
		{
			if (this.ScaleX != (double)d)
			{
				this.ScaleX = (double)(double)d;
			}
		}

		public virtual void setScaleY(double d)
		{
			if (this.ScaleY != (double)d)
			{
				this.ScaleY = (double)(double)d;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void transformPoint(TSConstPoint point, TSPoint result)
		{
			result.X = this.transformX((double)point.X);
			result.Y = this.transformY((double)point.Y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void transformRect(TSConstRect rect, TSRect result)
		{
			result.setBounds(this.transformX(rect.Left), this.transformY(rect.Bottom), this.transformX(rect.Right), this.transformY(rect.Top));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void transformSize(TSConstSize size, TSSize result)
		{
			// Offsets are left out because sizes are extents, and the absolute scale keeps results
			// non-negative: width 4 with ScaleX -2 gives 8.
			result.setSize(size.getWidth() * java.lang.Math.abs(this.ScaleX), size.getHeight() * java.lang.Math.abs(this.ScaleY));
		}

		public virtual double transformX(double d)
		{
			// With ScaleX 2 and OffsetX 10, an input of 5 gives 20.
			return d * this.ScaleX + this.OffsetX;
		}

		public virtual double transformY(double d)
		{
			return d * this.ScaleY + this.OffsetY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double inverseTransformHeight(double d)
		{
			if (this.ScaleY == 0)
			{
				return double.NaN;
			}
			// Divides by the absolute scale only, mirroring transformHeight; e.g. height 8 with
			// ScaleY -2 gives 4.
			return d / java.lang.Math.abs(this.ScaleY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double inverseTransformWidth(double d)
		{
			if (this.ScaleX == 0)
			{
				return double.NaN;
			}
			return d / java.lang.Math.abs(this.ScaleX);
		}

		public virtual void magnifyX(double d)
		{
			// Multiplies only the scale, so the existing offset is not scaled, unlike compose,
			// where this offset is multiplied by the other scale.
			this.ScaleX = this.ScaleX * (double)d;
		}

		public virtual void magnifyY(double d)
		{
			this.ScaleY = this.ScaleY * (double)d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstRect getTransformedRect(TSConstRect rect)
		{
			TSConstRect.RunStaticInit();
			// Builds a new rectangle with the transformX and transformY formulas written inline,
			// instead of filling a caller-supplied result as transformRect does.
			return new TSConstRect(rect.Left * this.ScaleX + this.OffsetX, rect.Bottom * this.ScaleY + this.OffsetY, rect.Right * this.ScaleX + this.OffsetX, rect.Top * this.ScaleY + this.OffsetY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double transformWidth(double d)
		{
			return d * java.lang.Math.abs(this.ScaleX);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double transformHeight(double d)
		{
			return d * java.lang.Math.abs(this.ScaleY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setScale(double d)
		{
			this.setScaleX((double)d);
			this.setScaleY((double)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void magnify(double d)
		{
			this.magnifyX((double)d);
			this.magnifyY((double)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void shift(double d)
		{
			// Adds the same amount to both offsets.
			this.shiftX((double)d);
			this.shiftY((double)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSExpTransform compose(TSExpTransform first, TSExpTransform second)
		{
			// Clones the first transform so neither argument changes; the result applies first and
			// then second.
			TSExpTransform result = (TSExpTransform)first.clone();
			result.compose(second);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			long scaleXBits = java.lang.Double.doubleToLongBits(this.ScaleX);
			long scaleYBits = java.lang.Double.doubleToLongBits(this.ScaleY);
			long offsetXBits = java.lang.Double.doubleToLongBits(this.OffsetX);
			long offsetYBits = java.lang.Double.doubleToLongBits(this.OffsetY);
			// Each double's 64 bits are folded to 32 by XOR of the high and low halves, as
			// Double.hashCode does; for 1.0, bits 0x3FF0000000000000 give 0x3FF00000.
			int scaleXHash = (int)(scaleXBits ^ (long)((ulong)scaleXBits >> 32));
			int scaleYHash = (int)(scaleYBits ^ (long)((ulong)scaleYBits >> 32));
			int offsetXHash = (int)(offsetXBits ^ (long)((ulong)offsetXBits >> 32));
			int offsetYHash = (int)(offsetYBits ^ (long)((ulong)offsetYBits >> 32));
			// Unsigned shifts by 8, 16 and 24 spread the four field hashes across different bit
			// positions before the XOR, so swapping ScaleX and ScaleY usually changes the result.
			return scaleXHash ^ (int)((uint)scaleYHash >> 8) ^ (int)((uint)offsetXHash >> 16) ^ (int)((uint)offsetYHash >> 24);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Prints the class name, then the four fields one per tab-indented line inside braces,
			// separated by TSSystem.eol.
			return (new java.lang.StringBuilder()).append(base.getClass().getName()).append(TSSystem.eol).append('{').append(TSSystem.eol).append("\tscaleX = ").append(this.ScaleX).append(TSSystem.eol).append("\tscaleY = ").append(this.ScaleY).append(TSSystem.eol).append("\toffsetX = ").append(this.OffsetX).append(TSSystem.eol).append("\toffsetY = ").append(this.OffsetY).append(TSSystem.eol).append('}').toString();
		}
	}
}
