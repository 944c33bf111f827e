/*
 * A TSEdge that also carries a TSDEdge reference, a marked flag, and source and target
 * AnchorPoints. Each has a public getter. The ports have public setters, but the drawing edge and
 * the flag can only be set from inside the assembly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.drawing;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common
{
    [Serializable]
    [SourceFile(null)]
    public class PortedEdge : TSEdge
    {
        private TSDEdge drawingEdge;
        /// <summary>
        /// False until SetMarked is called with true.
        /// </summary>
        private bool marked;
        private AnchorPoint sourcePort;
        private AnchorPoint targetPort;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void PrepareStatics()
        {
        }

        public virtual AnchorPoint SourcePort()
        {
            return sourcePort;
        }

        public virtual AnchorPoint TargetPort()
        {
            return targetPort;
        }

        public virtual bool IsMarked()
        {
            return marked;
        }

        public virtual TSDEdge DrawingEdge()
        {
            return drawingEdge;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PortedEdge()
        {
            drawingEdge = null;
            marked = false;
            sourcePort = new AnchorPoint();
            targetPort = new AnchorPoint();
        }

        public virtual void SetSourcePort(AnchorPoint port)
        {
            sourcePort = port;
        }

        public virtual void SetTargetPort(AnchorPoint port)
        {
            targetPort = port;
        }

        internal virtual void SetDrawingEdge(TSDEdge tsdEdge)
        {
            drawingEdge = tsdEdge;
        }

        internal virtual void SetMarked(bool isIgnoringOrthogonalBoundaries)
        {
            marked = isIgnoringOrthogonalBoundaries;
        }

        [HideFromJava]
        protected PortedEdge(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
