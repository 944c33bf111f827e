/*
 * Wraps a native graphical label as a text shape; the native pointer is cast to the base label
 * type for construction.
 */
using System;
using BOOL = System.Boolean;
using NExpose;
using System.Runtime.CompilerServices;

namespace DxAPI
{
    public class GraphicTextShape : TextShape
    {
        public unsafe GraphicTextShape(GGraphicalLabel* pSource) : base((GLabel*)pSource)
        { }

        protected unsafe GGraphicalLabel* GetSource(NXIOriginator* originator)
        {
            return (GGraphicalLabel*)GetSourceObject(originator);
        }
    }
}
