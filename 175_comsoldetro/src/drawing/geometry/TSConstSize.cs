/*
 * Stores a width and a height as doubles, with exact value equality, a matching hash, and a "W x
 * H" text form that fromString reads back. Cloning is shallow, and serialization is handed to
 * ikvm.internal.Serialization. Apart from copy, no member here changes the values; the fields are
 * internal so that TSSize can change them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.soldetro.drawing.geometry
{
    [System.Serializable]
    [SourceFile(null)]
    [Implements(new[] { "java.io.Serializable", "java.lang.Cloneable" })]
    public class TSConstSize : Object, ISerializable, Serializable.__Interface, Cloneable.__Interface
    {
        internal double Width;
        internal double Height;
        private const long VersionId = 1L;

        public double getHeight()
        {
            return Height;
        }

        public double getWidth()
        {
            return Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConstSize(double d1, double d2)
        {
            Width = d1;
            Height = d2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConstSize(TSConstSize tscs)
        {
            Width = tscs.Width;
            Height = tscs.Height;
        }

        public override bool equals(object obj)
        {
            if (obj == (Object)this)
                return true;
            if (obj is TSConstSize)
            {
                TSConstSize constSize = (TSConstSize)obj;
                return constSize.Width == Width && constSize.Height == Height;
            }

            return false;
        }

        public virtual void copy(object obj)
        {
            TSConstSize tsConstSize = (TSConstSize)obj;
            Width = tsConstSize.Width;
            Height = tsConstSize.Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSConstSize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            try
            {
                return base.clone();
            }
            catch (CloneNotSupportedException ex)
            {
                throw new InternalError(ex.getMessage());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            long longBits1 = Double.doubleToLongBits(Width);
            long longBits2 = Double.doubleToLongBits(Height);
            return (int)(longBits1 ^ (long)((ulong)longBits1 >> 32)) ^
                   (int)((uint)(int)(longBits2 ^ (long)((ulong)longBits2 >> 32)) >> 16);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return new StringBuilder().append(Width).append(" x ").append(Height).toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new[] { "java.lang.IllegalArgumentException" })]
        public static TSConstSize fromString(string str)
        {
            if (str == null)
            {
                string message = "null size string";
                throw new IllegalArgumentException(message);
            }

            try
            {
                StringTokenizer stringTokenizer = new StringTokenizer(str);
                string str1 = stringTokenizer.nextToken();
                stringTokenizer.nextToken();
                string str2 = stringTokenizer.nextToken();
                return new TSConstSize(Double.valueOf(str1).doubleValue(), Double.valueOf(str2).doubleValue());
            }
            catch (RuntimeException)
            {
            }

            // Reached when parsing throws any runtime exception, such as for too few tokens or a
            // non-numeric value. The whole input is reported in the message.
            string message1 = new StringBuilder().append("Badly formatted string: ").append(str).toString();
            throw new IllegalArgumentException(message1);
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TSConstSize(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
