/*
 * Wraps a native link as a poly shape. The file adds endpoint helpers that pass fixed extra
 * arguments to wider overloads, and walks up from a connected endpoint shape to its top-level
 * ancestor.
 */
using System;
using BOOL = System.Boolean;
using NExpose;
using System.Drawing;

using System.Runtime.CompilerServices;

namespace DxAPI
{
    public partial class LinkShape : PolyShape
    {
        public unsafe LinkShape(GLink* pSource) : base((GPoly*)pSource)
        {}

        public LinkShape()
        {
        }

        /// <summary>
        /// Hides the base two-argument form and forwards with the third argument fixed to true;
        /// SetEndPt below follows the same pattern.
        /// </summary>
        public new BOOL SetStartPt(PointF value, BOOL bReroute)
        {
            return SetStartPt(value, bReroute, true);
        }

        public new BOOL SetEndPt(PointF value, BOOL bReroute)
        {
            return SetEndPt(value, bReroute, true);
        }


        /// <summary>
        /// All three overloads go through InternalAddGraphicText with -1 and true.
        /// </summary>
        public override BOOL AddGraphicText(String strSymbolPath, String strNameID, Size sz)
        {
            return InternalAddGraphicText(strSymbolPath, strNameID, sz, -1, true);
        }
        public override BOOL AddGraphicText(String strSymbolPath, String strNameID)
        {
            // When no size is given, the default is 96 by 96.
            Size defaultSize = new Size(96, 96);
            return InternalAddGraphicText(strSymbolPath, strNameID, defaultSize, -1, true);
        }
        public override BOOL AddGraphicText(String strSymbolPath)
        {
            Size defaultSize = new Size(96, 96);
            return InternalAddGraphicText(strSymbolPath, "", defaultSize, -1, true);
        }

        /// <summary>
        /// Suffix 1 asks for the start end (true); suffix 2 asks for the end end (false).
        /// </summary>
        public Shape GetEndPointShape1()
        {
            return GetEndPointShape(true);
        }

        public Shape GetEndPointShape2()
        {
            return GetEndPointShape(false);
        }

        public Shape GetEndPointShapeAnsector1()
        {
            return GetEndPointShapeAnsector(true);
        }

        public Shape GetEndPointShapeAnsector2()
        {
            return GetEndPointShapeAnsector(false);
        }

        protected unsafe GLink* GetSource(NXIOriginator* originator)
        {
            return (GLink*)GetSourceObject(originator);
        }

        /// <summary>
        /// Climbs Parent links until a shape has none. An endpoint shape with no parent is returned
        /// unchanged, and one nested two deep returns its grandparent.
        /// </summary>
        protected Shape GetEndPointShapeAnsector(BOOL bStart)
        {
            Shape shape = GetEndPointShape(bStart);
            if (shape.Parent != null) // no need to GetParentOrDrawing
            {
                do{
                    shape = shape.Parent;
                }
                while(shape.Parent != null);
            }
            return shape;
        }
    }
}
