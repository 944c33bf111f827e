/*
 * A mutable subclass of TSConstSize that adds setters and growth on top of the inherited width and
 * height fields. It keeps the base equality, hashing and text form.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.soldetro.drawing.geometry
{
    [System.Serializable]
    [SourceFile(null)]
    public class TSSize : TSConstSize
    {
        private const long VersionId = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSSize(double d1, double d2)
            : base(d1, d2)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSSize(TSConstSize tscs)
            : base(tscs)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSSize()
        {
        }

        public virtual void setSize(double d1, double d2)
        {
            Width = d1;
            Height = d2;
        }

        public virtual void setWidth(double d)
        {
            Width = d;
        }

        public virtual void setHeight(double d)
        {
            Height = d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setSize(TSConstSize tscs)
        {
            Width = tscs.getWidth();
            Height = tscs.getHeight();
        }

        public virtual void expandBy(double d1, double d2)
        {
            Width = Width + d1;
            Height = Height + d2;
        }

        [HideFromJava]
        protected TSSize(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
