/*
 * A TSPoint subclass that keeps its own X and Y doubles and a reference to an owning LayoutNode.
 * All of them are read and written through plain virtual accessors that do no checking.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.drawing.geometry;
using IKVM.Attributes;

namespace com.soldetro.common
{
    [Serializable]
    [SourceFile(null)]
    public class AnchorPoint : TSPoint
    {
        private LayoutNode owner;
        /// <summary>
        /// anchorX and anchorY start at 0.0, and GetX and GetY read only these two fields. owner
        /// stays null until SetOwner is called.
        /// </summary>
        private double anchorX;
        private double anchorY;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void PrepareStatics()
        {
        }

        public virtual LayoutNode GetOwner()
        {
            return owner;
        }

        public virtual double GetX()
        {
            return anchorX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnchorPoint()
        {
        }

        public virtual void SetX(double d)
        {
            anchorX = d;
        }

        public virtual void SetOwner(LayoutNode node)
        {
            owner = node;
        }

        public virtual void SetY(double d)
        {
            anchorY = d;
        }

        public virtual double GetY()
        {
            return anchorY;
        }

        [HideFromJava]
        static AnchorPoint()
        {
            TSPoint.RunStaticInit();
        }

        [HideFromJava]
        protected AnchorPoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
