/*
 * Wraps a native poly object as a generic shape, casting to the base object pointer on
 * construction.
 */
using System;
using BOOL = System.Boolean;
using NExpose;

namespace DxAPI
{
    public class PolyShape : Shape
    {
        public unsafe PolyShape(GPoly* pSource) : base((GObj*)pSource)
        {}
        public PolyShape()
        {
        }

        protected unsafe GPoly* GetSource(NXIOriginator* originator)
        {
            return (GPoly*)GetSourceObject(originator);
        }
    }
}
